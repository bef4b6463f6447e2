/*
 * Declares a Transform-and-index delegate; it cannot be assigned to or from EventNearestObject,
 * despite the identical signature.
 */
using UnityEngine;

public delegate void EventObjectSelected(Transform trans, int index);
