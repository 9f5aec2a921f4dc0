/// <summary>
/// Clicks on items 1 to 16, valued 0 to 15, then skip at 16.
/// </summary>
public enum PadlockActionEnum { Item1Click, Item2Click, Item3Click, Item4Click, Item5Click, Item6Click, Item7Click, Item8Click, 
	Item9Click,Item10Click,Item11Click,Item12Click,Item13Click,Item14Click,Item15Click,Item16Click,SkipGame};
