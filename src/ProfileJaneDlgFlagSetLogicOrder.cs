/*
 * Graph node that stores Flag in the active profile's _ADD_BOOL3, saves the profile list, and
 * always leaves through S0. Input is S0 only and duration is zero. The corresponding query node
 * reads _ADD_BOOL3 back.
 */
using UnityEngine;

public class ProfileJaneDlgFlagSetLogicOrder : BaseGUILogicOrder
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
		return "Jane Dlg Flag set\n"
			 + @"General: Sets flag jane dlg"
			 + "\n"
			 + @"GUI: ."
			 + "\n"
			 + @"LODuration: Immediately."
			 + "\n"
			 + "SlotsOut: S0 Allways.";	
	}

	public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		// The value is assigned before SaveProfilesList so the saved list contains it. Each run
		// saves again, even when the value is unchanged.
		MonoSingleton<ProfileManager>.Instance.ActiveProfile._ADD_BOOL3 = Flag;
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
	/// The copy receives the ID, both slot masks and Flag.
	/// </summary>
	public override BaseLogicOrder MakeCopyOfLogicOrder()
	{
		ProfileJaneDlgFlagSetLogicOrder newOrder = ScriptableObject.CreateInstance<ProfileJaneDlgFlagSetLogicOrder>();
		newOrder.LogicOrderID = LogicOrderID;
		newOrder.AvailableSignalsIN = AvailableSignalsIN;
		newOrder.AvailableSignalsOUT = AvailableSignalsOUT;

		newOrder.Flag = Flag;

		return newOrder;
	}

	public override string ToString()
	{
		return "Jane Dlg Flag Set";
	}

	#endregion

}
