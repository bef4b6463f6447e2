/*
 * Declares a void delegate type receiving a Transform and an integer index.
 */
using UnityEngine;

public delegate void EventNearestObject(Transform trans, int index);
