/*
 * Graph node that checks the active profile's BonusStoryCompleted value against the configured
 * bool. It routes out through S0 on a match and through S1 otherwise. OrderExecutionStart reads
 * the profile and stores the chosen slot in _result, and OrderExecutionFinish returns that stored
 * slot, so Start must run before Finish. Input arrives on S0 only and the node takes no time.
 */
using UnityEngine;

public class ProfileBonusStoryFlagQueryLogicOrder : BaseGUILogicOrder
{
	[SerializeField]
	private bool _difficultySetFlag;

	/// <summary>
	/// Unity does not serialize this field and MakeCopyOfLogicOrder does not copy it, so a new or
	/// copied node reports S1 until OrderExecutionStart runs.
	/// </summary>
	private NodeSlotsFlags _result = NodeSlotsFlags.S1;

	#region Public Properties

	public bool BonusStoryFlag
	{
		get { return _difficultySetFlag; }
		set { _difficultySetFlag = value; }
	}

	public override Vector2 PrefferedGUISIze
	{
		get { return new Vector2(230.0f, 90.0f); }
	}	

	public override Color NodeColor
	{
		get { return LogicGraphColorConstants.ProfileDifficultySetFlagQueryLogicOrderColor; }
	}

	#endregion

	#region Public Methods

	public override string GetHelpString()
	{
		return "Profile BonusStory Set Flag Query\n"
			 + @"General: Asks for difficulty set flag"
			 + "\n"
			 + @"GUI: ."
			 + "\n"
			 + @"LODuration: Immediately."
			 + "\n"
			 + "SlotsOut: S0 True S1 False.";
	}

	public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		// The test is equality, not truth: with BonusStoryFlag set to false, a profile whose
		// BonusStoryCompleted is false also leaves through S0.
		if (MonoSingleton<ProfileManager>.Instance.ActiveProfile.BonusStoryCompleted == BonusStoryFlag)
		{
			_result = NodeSlotsFlags.S0;
		}
		else
		{
			_result = NodeSlotsFlags.S1;
		}
	}

	public override NodeSlotsFlags OrderExecutionFinish()
	{ 
		return _result;
	}

	public override void InitialiseLogicOrder()
	{
		base.InitialiseLogicOrder();
		
		AvailableSignalsIN = NodeSlotsFlags.S0;
		AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;
		OrderDuration = 0.0f;
	}
	
	public override BaseLogicOrder MakeCopyOfLogicOrder()
	{
		ProfileBonusStoryFlagQueryLogicOrder newOrder = ScriptableObject.CreateInstance<ProfileBonusStoryFlagQueryLogicOrder>();
		newOrder.LogicOrderID = LogicOrderID;
		newOrder.AvailableSignalsIN = AvailableSignalsIN;
		newOrder.AvailableSignalsOUT = AvailableSignalsOUT;

		newOrder.BonusStoryFlag = BonusStoryFlag;

		return newOrder;
	}

	public override string ToString()
	{
		return "Profile BonusStory Set Flag Query";
	}

	#endregion

}
