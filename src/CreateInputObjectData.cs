/*
 * Pairs a type with a set of user inputs and precomputes a combined hash of both.
 */
using System;
using UnityEngine;
using TouchScript.Gestures;

public class CreateInputObjectData
{
    public Type Type;
    public UserInput[] Input;
    
    public int Hashcode;
    
    public CreateInputObjectData(Type type, UserInput[] input)
    {
        Type = type;
        Input = input;
        
        // This is a 17/31 multiply-add over the type and each input in order, so the same inputs
        // in a different order give a different hash.
        int hashCode = 17;
        hashCode = hashCode * 31 + type.GetHashCode();
        foreach (UserInput user in input)
        {
            hashCode = hashCode * 31 + user.GetHashCode();
        }
        Hashcode = hashCode;
    }
}
