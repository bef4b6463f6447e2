/*
 * Declares two parameterless void delegate types, grouped under one region.
 */
using UnityEngine;

#region FB Delags
public delegate void FacebookFriendHandler();
public delegate void FacebookLoginHandler();
#endregion FB Delags
