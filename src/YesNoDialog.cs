/*
 * Declares a void delegate type taking one bool argument, named yes.
 */
using UnityEngine;

public delegate void YesNoDialogFunction(bool yes);
