/*
 * Declares a void delegate type taking one string slot identifier.
 */
using UnityEngine;

public delegate void EventAdImage(string slotId);
