/*
 * Graph node that assigns the configured ProfileDifficultyEnum to the active profile's
 * PlayerDifficulty, saves the profile list, and then continues on S0 every time. It takes input on
 * S0 only and finishes with zero duration. The difficulty query node compares against the value
 * written here.
 */
using UnityEngine;

public class ProfileDifficultySetLogicOrder : BaseGUILogicOrder
{
	/// <summary>
	/// Plot difficulty to set.
	/// </summary>
	[SerializeField]
	private ProfileDifficultyEnum _difficulty;

	#region Public Properties

	public ProfileDifficultyEnum Difficulty
	{
		get { return _difficulty; }
		set { _difficulty = value; }
	}

	public override Vector2 PrefferedGUISIze
	{
		get { return new Vector2(230.0f, 90.0f); }
	}	

	public override Color NodeColor
	{
		get { return LogicGraphColorConstants.ProfileDifficultySetLogicOrderColor; }
	}

	#endregion

	#region Public Methods

	public override string GetHelpString()
	{
		return "Profile difficulty Set\n"
			 + @"General: Sets current profile difficulty"
			 + "\n"
			 + @"GUI: ."
			 + "\n"
			 + @"LODuration: Immediately."
			 + "\n"
			 + "SlotsOut: S0 Allways.";	
	}

	public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		// The assignment precedes SaveProfilesList so the stored difficulty is what gets saved.
		// Every execution saves, even if the difficulty is unchanged.
		MonoSingleton<ProfileManager>.Instance.ActiveProfile.PlayerDifficulty = Difficulty;
		MonoSingleton<ProfileManager>.Instance.SaveProfilesList();
	}

	public override NodeSlotsFlags OrderExecutionFinish()
	{ 
		return NodeSlotsFlags.S0;
	}

	/// <summary>
	/// The base initialisation comes first; the single S0 input, the S0-only output and the zero
	/// duration are then set over it.
	/// </summary>
	public override void InitialiseLogicOrder()
	{
		base.InitialiseLogicOrder();
		
		AvailableSignalsIN = NodeSlotsFlags.S0;
		AvailableSignalsOUT = NodeSlotsFlags.S0;
		OrderDuration = 0.0f;
	}
	
	public override BaseLogicOrder MakeCopyOfLogicOrder()
	{
		ProfileDifficultySetLogicOrder newOrder = ScriptableObject.CreateInstance<ProfileDifficultySetLogicOrder>();
		newOrder.LogicOrderID = LogicOrderID;
		newOrder.AvailableSignalsIN = AvailableSignalsIN;
		newOrder.AvailableSignalsOUT = AvailableSignalsOUT;

		newOrder.Difficulty = Difficulty;

		return newOrder;
	}

	public override string ToString()
	{
		return "Profile Difficulty Set";
	}

	#endregion

}
