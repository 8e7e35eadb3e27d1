/// <summary>
/// Four game states, ready, play, result and shop, valued 0 to 3.
/// </summary>
public enum gameEn { ready, play, result, shop }
