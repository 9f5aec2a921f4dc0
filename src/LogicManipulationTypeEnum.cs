/// <summary>
/// Types of logic manipulations available in action LogicManipulation.
/// </summary>
public enum LogicManipulationTypeEnum{
	/// <summary>
	/// As the only member, RemoveLogicOrders is 0 and the default.
	/// </summary>
	RemoveLogicOrders
}
