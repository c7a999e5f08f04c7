using UnityEngine;
using System;

// [Attach: Parent of FlowArea]
// This object stores data associated with a FlowArea.
public class FlowAreaData : MonoBehaviour
{
    internal Action OnEnter = null;
    internal Action OnExit = null;
}
