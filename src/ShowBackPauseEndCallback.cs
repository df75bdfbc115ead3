/// <summary>
/// A callback that takes one product id string and returns nothing.
/// </summary>
public delegate void ShowBackPauseEndCallback(string productId);
