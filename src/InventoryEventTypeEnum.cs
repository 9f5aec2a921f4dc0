/// <summary>
/// Inventory events: slot click, slot enter and leave, scrolling, and clearing the hand.
/// </summary>
public enum InventoryEventTypeEnum { InventorySlotClick, ClearInventoryHand, InventoryScroll, InventorySlotEnter, InventorySlotLeave}
