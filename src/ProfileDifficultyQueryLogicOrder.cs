/*
 * Graph node that tests whether the active profile's PlayerDifficulty equals the configured
 * DifficultyQuery enum value. It sends the flow out through S0 on a match and through S1
 * otherwise. OrderExecutionStart makes the comparison and keeps the chosen slot in _result until
 * OrderExecutionFinish returns it, so Start must come first. Input is S0 only, with zero duration.
 */
using UnityEngine;

public class ProfileDifficultyQueryLogicOrder : BaseGUILogicOrder
{
	/// <summary>
	/// Plot difficulty state to ask for.
	/// </summary>
	[SerializeField]
	private ProfileDifficultyEnum _difficultyQuery;

	/// <summary>
	/// This field is neither serialized nor copied, so it holds S1 until the first
	/// OrderExecutionStart.
	/// </summary>
	private NodeSlotsFlags _result = NodeSlotsFlags.S1;

	#region Public Properties

	public ProfileDifficultyEnum DifficultyQuery
	{
		get { return _difficultyQuery; }
		set { _difficultyQuery = value; }
	}

	public override Vector2 PrefferedGUISIze
	{
		get { return new Vector2(230.0f, 90.0f); }
	}	

	public override Color NodeColor
	{
		get { return LogicGraphColorConstants.ProfileDifficultyQueryLogicOrderColor; }
	}

	#endregion

	#region Public Methods

	public override string GetHelpString()
	{
		return "Profile difficulty query\n"
			 + @"General: Asks for current difficulty"
			 + "\n"
			 + @"GUI: ."
			 + "\n"
			 + @"LODuration: Immediately."
			 + "\n"
			 + "SlotsOut: S0 True S1 False.";
	}

	public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		// The comparison is exact enum equality, not an ordering. Any PlayerDifficulty other than
		// DifficultyQuery, including a neighbouring value, takes S1.
		if (MonoSingleton<ProfileManager>.Instance.ActiveProfile.PlayerDifficulty == DifficultyQuery)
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
	/// Carries over the ID, both slot masks and DifficultyQuery; the copy's _result starts at S1.
	/// </summary>
	public override BaseLogicOrder MakeCopyOfLogicOrder()
	{
		ProfileDifficultyQueryLogicOrder newOrder = ScriptableObject.CreateInstance<ProfileDifficultyQueryLogicOrder>();
		newOrder.LogicOrderID = LogicOrderID;
		newOrder.AvailableSignalsIN = AvailableSignalsIN;
		newOrder.AvailableSignalsOUT = AvailableSignalsOUT;

		newOrder.DifficultyQuery = DifficultyQuery;

		return newOrder;
	}

	public override string ToString()
	{
		return "Profile Difficulty Query";
	}

	#endregion

}
