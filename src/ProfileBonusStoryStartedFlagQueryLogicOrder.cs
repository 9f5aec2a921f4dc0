/*
 * Graph node that compares the active profile's BonusStoryStarted value with BonusStartedFlag. It
 * leaves through S0 when they are equal and through S1 when they differ. The decision is made and
 * stored in OrderExecutionStart, and OrderExecutionFinish only returns the stored slot, so the two
 * must be called in that order. Input is S0 only and duration is zero.
 */
using UnityEngine;

public class ProfileBonusStoryStartedFlagQueryLogicOrder : BaseGUILogicOrder
{
	[SerializeField]
	private bool _bonusStartedFlag;

	/// <summary>
	/// Starts as S1, is not serialized, and is not copied, so Finish called before any Start
	/// returns S1.
	/// </summary>
	private NodeSlotsFlags _result = NodeSlotsFlags.S1;

	#region Public Properties

	public bool BonusStartedFlag
	{
		get { return _bonusStartedFlag; }
		set { _bonusStartedFlag = value; }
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
		return "Profile BonusStory Flag Query\n"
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
		// Example: BonusStartedFlag true with BonusStoryStarted false gives S1; both false gives
		// S0.
		if (MonoSingleton<ProfileManager>.Instance.ActiveProfile.BonusStoryStarted == BonusStartedFlag)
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
	
	/// <summary>
	/// The copy takes the ID, the slot masks and BonusStartedFlag; _result is left at its S1
	/// default.
	/// </summary>
	public override BaseLogicOrder MakeCopyOfLogicOrder()
	{
		ProfileBonusStoryStartedFlagQueryLogicOrder newOrder = ScriptableObject.CreateInstance<ProfileBonusStoryStartedFlagQueryLogicOrder>();
		newOrder.LogicOrderID = LogicOrderID;
		newOrder.AvailableSignalsIN = AvailableSignalsIN;
		newOrder.AvailableSignalsOUT = AvailableSignalsOUT;

		newOrder.BonusStartedFlag = BonusStartedFlag;

		return newOrder;
	}

	public override string ToString()
	{
		return "Profile BonusStoryStarted Set Flag Query";
	}

	#endregion

}
