/*
 * Graph node that writes Flag into the active profile's DifficultySetFlag, saves the profile list,
 * and always leaves on S0. It has a single S0 input and no duration. The DifficultySetFlag query
 * node reads back what this node stores.
 */
using UnityEngine;

public class ProfileDifficultySetFlagSetLogicOrder : BaseGUILogicOrder
{
	[SerializeField]
	private bool _flag;

	#region Public Properties

	public bool Flag
	{
		get { return _flag; }
		set { _flag = value; }
	}

	public override Vector2 PrefferedGUISIze
	{
		get { return new Vector2(230.0f, 90.0f); }
	}	

	public override Color NodeColor
	{
		get { return LogicGraphColorConstants.ProfileDifficultySetFlagSetLogicOrderColor; }
	}

	#endregion

	#region Public Methods

	public override string GetHelpString()
	{
		return "Profile difficulty Set Flag set\n"
			 + @"General: Sets profile difficulty set flag difficulty"
			 + "\n"
			 + @"GUI: ."
			 + "\n"
			 + @"LODuration: Immediately."
			 + "\n"
			 + "SlotsOut: S0 Allways.";	
	}

	public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		// The value is set before SaveProfilesList so the saved profiles include it. A save
		// happens on every run, including when the value is unchanged.
		MonoSingleton<ProfileManager>.Instance.ActiveProfile.DifficultySetFlag = Flag;
		MonoSingleton<ProfileManager>.Instance.SaveProfilesList();
	}

	public override NodeSlotsFlags OrderExecutionFinish()
	{ 
		return NodeSlotsFlags.S0;
	}

	public override void InitialiseLogicOrder()
	{
		base.InitialiseLogicOrder();
		
		AvailableSignalsIN = NodeSlotsFlags.S0;
		AvailableSignalsOUT = NodeSlotsFlags.S0;
		OrderDuration = 0.0f;
	}
	
	/// <summary>
	/// The new instance receives the ID, both slot masks and Flag.
	/// </summary>
	public override BaseLogicOrder MakeCopyOfLogicOrder()
	{
		ProfileDifficultySetFlagSetLogicOrder newOrder = ScriptableObject.CreateInstance<ProfileDifficultySetFlagSetLogicOrder>();
		newOrder.LogicOrderID = LogicOrderID;
		newOrder.AvailableSignalsIN = AvailableSignalsIN;
		newOrder.AvailableSignalsOUT = AvailableSignalsOUT;

		newOrder.Flag = Flag;

		return newOrder;
	}

	public override string ToString()
	{
		return "Profile Difficulty Flag Set";
	}

	#endregion

}
