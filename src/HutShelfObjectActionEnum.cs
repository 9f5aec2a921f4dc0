/// <summary>
/// Hut shelf inputs: clicking a symbol, or skipping.
/// </summary>
public enum HutShelfObjectActionEnum {SymbolClick, Skip}
