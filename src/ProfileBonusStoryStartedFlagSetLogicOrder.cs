/*
 * Graph node that stores Flag in the active profile's BonusStoryStarted, saves the profile list at
 * once, and always continues on S0. It accepts input on S0 only and completes with zero duration.
 * The BonusStoryStarted query node reads the value this node writes.
 */
using UnityEngine;

public class ProfileBonusStoryStartedFlagSetLogicOrder : BaseGUILogicOrder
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
		return "Profile bonus story started Set Flag set\n"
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
		// The assignment comes before the save so that SaveProfilesList writes out the new value.
		// Each run saves again, whether or not the value changed.
		MonoSingleton<ProfileManager>.Instance.ActiveProfile.BonusStoryStarted = Flag;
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
	/// Copies the ID, the slot masks and Flag into a newly created instance.
	/// </summary>
	public override BaseLogicOrder MakeCopyOfLogicOrder()
	{
		ProfileBonusStoryStartedFlagSetLogicOrder newOrder = ScriptableObject.CreateInstance<ProfileBonusStoryStartedFlagSetLogicOrder>();
		newOrder.LogicOrderID = LogicOrderID;
		newOrder.AvailableSignalsIN = AvailableSignalsIN;
		newOrder.AvailableSignalsOUT = AvailableSignalsOUT;

		newOrder.Flag = Flag;

		return newOrder;
	}

	public override string ToString()
	{
		return "Profile Bonus Story Started Flag Set";
	}

	#endregion

}
