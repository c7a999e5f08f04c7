/*
 * Adds nothing to ANIM_PourAnimation, giving the front door its own component type.
 */
using UnityEngine;

public class Custom_FrontDoor : ANIM_PourAnimation
{

}
