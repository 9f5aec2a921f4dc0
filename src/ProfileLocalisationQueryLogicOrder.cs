/*
 * Graph node that compares the active profile's _ADD_STR1 string with QueryLanguagePackName. It
 * leaves through S0 when the two are equal and through S1 when they differ. OrderExecutionStart
 * performs the comparison and caches the slot in _result, and OrderExecutionFinish returns the
 * cached slot, so Start has to run before Finish. Input is S0 only and the node takes no time.
 */
using UnityEngine;

public class ProfileLocalisationQueryLogicOrder : BaseGUILogicOrder
{
	/// <summary>
	/// Serialized language pack name to compare against; the property setter accepts any string,
	/// including null.
	/// </summary>
	[SerializeField]
	private string _queryLanguagePackName = string.Empty;

	/// <summary>
	/// Not serialized and not copied; holds S1 until OrderExecutionStart runs.
	/// </summary>
	private NodeSlotsFlags _result = NodeSlotsFlags.S1;

	#region Public Properties

	public string QueryLanguagePackName
	{
		get { return _queryLanguagePackName; }
		set { _queryLanguagePackName = value; }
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
		return "Profile language pack name Query\n"
			 + @"General: Asks for languge apck name flag"
			 + "\n"
			 + @"GUI: ."
			 + "\n"
			 + @"LODuration: Immediately."
			 + "\n"
			 + "SlotsOut: S0 True S1 False.";
	}

	public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		// C# string == compares values ordinally and case-sensitively, so "en" against "EN" gives
		// S1. The operator does not throw on null: two null strings match and give S0.
		if (MonoSingleton<ProfileManager>.Instance.ActiveProfile._ADD_STR1 == QueryLanguagePackName)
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
	/// The copy carries over the ID, the slot masks and the query name.
	/// </summary>
	public override BaseLogicOrder MakeCopyOfLogicOrder()
	{
		ProfileLocalisationQueryLogicOrder newOrder = ScriptableObject.CreateInstance<ProfileLocalisationQueryLogicOrder>();
		newOrder.LogicOrderID = LogicOrderID;
		newOrder.AvailableSignalsIN = AvailableSignalsIN;
		newOrder.AvailableSignalsOUT = AvailableSignalsOUT;

		newOrder.QueryLanguagePackName = QueryLanguagePackName;

		return newOrder;
	}

	public override string ToString()
	{
		return "Profile Lang Pack Query";
	}

	#endregion

}
