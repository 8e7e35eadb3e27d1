/// <summary>
/// The two play modes, basic and vs, valued 0 and 1.
/// </summary>
public enum modeEn { basic, vs }
