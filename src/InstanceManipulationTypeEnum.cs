/// <summary>
/// Types of instance manipulations available in action InstanceManipulation.
/// </summary>
public enum InstanceManipulationTypeEnum{
	/// <summary>
	/// Instantiate is 0, so it is the default manipulation.
	/// </summary>
	Instantiate,
	Destroy
}
