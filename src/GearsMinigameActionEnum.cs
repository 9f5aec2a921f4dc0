/// <summary>
/// Gear minigame inputs on gears and gear places, plus skip, test and empty hand.
/// </summary>
public enum GearsMinigameActionEnum{ GearClick, GearPlaceMouseEnter, GearPlaceMouseExit, GearPlaceClick, SkipMinigame, GearTest, HandIsEmpty}
