/*
 * Graph node that writes its configured Flag into the active profile's BonusStoryCompleted, saves
 * the profile list, and then always leaves through S0. It takes input on S0 only and has zero
 * duration. The matching query node reads the same profile field back.
 */
using UnityEngine;

public class ProfileBonusStoryFlagSetLogicOrder : BaseGUILogicOrder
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
		return "BonusStoryCompleted Set Flag set\n"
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
		// The value is assigned before SaveProfilesList so the saved list holds it. The save runs
		// on every execution, even when the value is unchanged.
		MonoSingleton<ProfileManager>.Instance.ActiveProfile.BonusStoryCompleted = Flag;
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
	/// Builds a fresh ScriptableObject and carries over the ID, both slot masks and Flag.
	/// </summary>
	public override BaseLogicOrder MakeCopyOfLogicOrder()
	{
		ProfileBonusStoryFlagSetLogicOrder newOrder = ScriptableObject.CreateInstance<ProfileBonusStoryFlagSetLogicOrder>();
		newOrder.LogicOrderID = LogicOrderID;
		newOrder.AvailableSignalsIN = AvailableSignalsIN;
		newOrder.AvailableSignalsOUT = AvailableSignalsOUT;

		newOrder.Flag = Flag;

		return newOrder;
	}

	public override string ToString()
	{
		return "BonusStoryCompleted Flag Set";
	}

	#endregion

}
