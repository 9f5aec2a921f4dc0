/// <summary>
/// Symbol click, mouse entering or leaving a conceal, or skip.
/// </summary>
public enum FinalFightObjectActionEnum {SymbolClick, ConcealMouseEnter, ConcealMouseLeave, Skip}
