/// <summary>
/// Click, mouse enter and mouse leave on a column part, or skip.
/// </summary>
public enum ColumnObjectActionEnum { ColumnPartClick, ColumnPartMouseEnter,ColumnPartMouseLeave,Skip}
