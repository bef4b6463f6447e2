/*
 * Declares a parameterless void delegate type that passes no picture data.
 */
using UnityEngine;

public delegate void ProfilePictureDownloaded();
