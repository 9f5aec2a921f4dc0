/*
 * Graph node that compares the active profile's _ADD_BOOL3 value with JaneDlgFlag. It routes out
 * through S0 when they are equal and through S1 otherwise. The comparison happens in
 * OrderExecutionStart and its slot is held in _result until OrderExecutionFinish returns it, so
 * Start must run first. The node takes only S0 input and has zero duration.
 */
using UnityEngine;

public class ProfileJaneDlgFlagQueryLogicOrder : BaseGUILogicOrder
{
	/// <summary>
	/// Serialized store behind JaneDlgFlag, compared with _ADD_BOOL3.
	/// </summary>
	[SerializeField]
	private bool _difficultySetFlag;

	/// <summary>
	/// Not serialized or copied; stays S1 until the first Start.
	/// </summary>
	private NodeSlotsFlags _result = NodeSlotsFlags.S1;

	#region Public Properties

	public bool JaneDlgFlag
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
		return "Profile Jane Dlg Set Flag Query\n"
			 + @"General: Asks for set flag"
			 + "\n"
			 + @"GUI: ."
			 + "\n"
			 + @"LODuration: Immediately."
			 + "\n"
			 + "SlotsOut: S0 True S1 False.";
	}

	public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		// Example: JaneDlgFlag true with _ADD_BOOL3 true gives S0, and JaneDlgFlag true with
		// _ADD_BOOL3 false gives S1.
		if (MonoSingleton<ProfileManager>.Instance.ActiveProfile._ADD_BOOL3 == JaneDlgFlag)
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
		ProfileJaneDlgFlagQueryLogicOrder newOrder = ScriptableObject.CreateInstance<ProfileJaneDlgFlagQueryLogicOrder>();
		newOrder.LogicOrderID = LogicOrderID;
		newOrder.AvailableSignalsIN = AvailableSignalsIN;
		newOrder.AvailableSignalsOUT = AvailableSignalsOUT;

		newOrder.JaneDlgFlag = JaneDlgFlag;

		return newOrder;
	}

	public override string ToString()
	{
		return "Profile Jane DLG Flag Query";
	}

	#endregion

}
