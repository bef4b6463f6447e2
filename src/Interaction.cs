/*
 * Declares a parameterless void delegate type named Interaction.
 */
using UnityEngine;

public delegate void Interaction();
