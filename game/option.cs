/// <summary>
/// How PhoneFPS measures: PerSecond counts the frames of each second; Duration samples every
/// `duration` seconds how many frames of the current length fit in a second.
/// </summary>
public enum option { PerSecond, Duration }
