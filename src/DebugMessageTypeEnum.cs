/// <summary>
/// Debug message severity: plain log, warning or error.
/// </summary>
public enum DebugMessageTypeEnum {Log, LogWarning, LogError}
