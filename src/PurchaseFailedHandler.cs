/// <summary>
/// Declares a void delegate type receiving a single AVInAppID argument.
/// </summary>
public delegate void PurchaseFailedHandler(AVInAppID id);
