/*
 * Graph node that compares the active profile's DifficultySetFlag with the configured
 * DifficultySetFlag property. It routes through S0 when they are equal and through S1 when they
 * differ. OrderExecutionStart does the check and caches the slot in _result, and
 * OrderExecutionFinish returns that cached slot, so calling Finish first gives a stale or default
 * answer.
 */
using UnityEngine;

public class ProfileDifficultySetFlagQueryLogicOrder : BaseGUILogicOrder
{
	[SerializeField]
	private bool _difficultySetFlag;

	/// <summary>
	/// Defaults to S1; it is not serialized and not copied by MakeCopyOfLogicOrder.
	/// </summary>
	private NodeSlotsFlags _result = NodeSlotsFlags.S1;

	#region Public Properties

	public bool DifficultySetFlag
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
		return "Profile difficulty Set Flag Query\n"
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
		// Example: a configured true against a profile value of true gives S0, and a configured
		// false against a profile value of true gives S1.
		if (MonoSingleton<ProfileManager>.Instance.ActiveProfile.DifficultySetFlag == DifficultySetFlag)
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

	/// <summary>
	/// The base call runs first so that the S0 input, the S0/S1 outputs and the zero duration set
	/// after it are the values that stand.
	/// </summary>
	public override void InitialiseLogicOrder()
	{
		base.InitialiseLogicOrder();
		
		AvailableSignalsIN = NodeSlotsFlags.S0;
		AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;
		OrderDuration = 0.0f;
	}
	
	public override BaseLogicOrder MakeCopyOfLogicOrder()
	{
		ProfileDifficultySetFlagQueryLogicOrder newOrder = ScriptableObject.CreateInstance<ProfileDifficultySetFlagQueryLogicOrder>();
		newOrder.LogicOrderID = LogicOrderID;
		newOrder.AvailableSignalsIN = AvailableSignalsIN;
		newOrder.AvailableSignalsOUT = AvailableSignalsOUT;

		newOrder.DifficultySetFlag = DifficultySetFlag;

		return newOrder;
	}

	public override string ToString()
	{
		return "Profile Difficulty Set Flag Query";
	}

	#endregion

}
