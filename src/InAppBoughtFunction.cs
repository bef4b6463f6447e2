/*
 * Declares a parameterless void delegate type; it passes no purchase details.
 */
using UnityEngine;

public delegate void InAppBoughtFunction();
