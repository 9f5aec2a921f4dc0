/*
 * Graph node that checks the active profile's InventoryLocked value against InvLockFlag. It leaves
 * through S0 when the two are equal and through S1 when they are not. OrderExecutionStart
 * evaluates the check and keeps the chosen slot in _result, and OrderExecutionFinish returns it,
 * so the calls must come in that order. Input is S0 only and the node takes no time.
 */
using UnityEngine;

public class ProfileInvLockFlagQueryLogicOrder : BaseGUILogicOrder
{
	/// <summary>
	/// Serialized store behind InvLockFlag; it is the value compared with InventoryLocked.
	/// </summary>
	[SerializeField]
	private bool _difficultySetFlag;

	/// <summary>
	/// Not serialized and not copied, so it reads S1 until a Start has run.
	/// </summary>
	private NodeSlotsFlags _result = NodeSlotsFlags.S1;

	#region Public Properties

	public bool InvLockFlag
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
		return "Profile InvLock Flag Query\n"
			 + @"General: Asks for InvLock set flag"
			 + "\n"
			 + @"GUI: ."
			 + "\n"
			 + @"LODuration: Immediately."
			 + "\n"
			 + "SlotsOut: S0 True S1 False.";
	}

	public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		// Equality, not truth: InvLockFlag false matches an unlocked profile and gives S0;
		// InvLockFlag false against InventoryLocked true gives S1.
		if (MonoSingleton<ProfileManager>.Instance.ActiveProfile.InventoryLocked == InvLockFlag)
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
		ProfileInvLockFlagQueryLogicOrder newOrder = ScriptableObject.CreateInstance<ProfileInvLockFlagQueryLogicOrder>();
		newOrder.LogicOrderID = LogicOrderID;
		newOrder.AvailableSignalsIN = AvailableSignalsIN;
		newOrder.AvailableSignalsOUT = AvailableSignalsOUT;

		newOrder.InvLockFlag = InvLockFlag;

		return newOrder;
	}

	public override string ToString()
	{
		return "Profile Inv Lock Flag Query";
	}

	#endregion

}
