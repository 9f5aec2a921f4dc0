/// <summary>
/// Cursor modes numbered 1 to 4; the two unassigned members take 2 and 3.
/// </summary>
public enum CursorType{ SoftwareHardware=1, SoftwareOnly, HardwareOnly, CursorUnDefinied = 4}
