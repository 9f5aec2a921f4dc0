/*
 * Graph node that writes the configured language pack name into the active profile's _ADD_STR1,
 * saves the profile list, and then asks LocalisationManager to load by profile language pack. It
 * always leaves through S0, takes input on S0 only, and has zero duration. The localisation query
 * node reads the same profile field.
 */
using UnityEngine;

public class ProfileLocalisationSetLogicOrder : BaseGUILogicOrder
{
	/// <summary>
	/// Defaults to "EN" for new instances; MakeCopyOfLogicOrder overwrites that default with the
	/// source's value.
	/// </summary>
	[SerializeField]
	private string _languagePackname = "EN";

	#region Public Properties

	public string LanguagePackName
	{
		get { return _languagePackname; }
		set { _languagePackname = value; }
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
		return "Profile Language Set\n"
			 + @"General: Set language pack name in profile"
			 + "\n"
			 + @"GUI: ."
			 + "\n"
			 + @"LODuration: Immediately."
			 + "\n"
			 + "SlotsOut: S0 Allways.";	
	}

	public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		// The profile is updated and saved before the reload call below, so the new name is
		// already in the active profile when that call runs.
		MonoSingleton<ProfileManager>.Instance.ActiveProfile._ADD_STR1 = LanguagePackName;
		MonoSingleton<ProfileManager>.Instance.SaveProfilesList();
		
		// This reload runs on every execution, even when the name is unchanged.
		MonoSingleton<LocalisationManager>.Instance.LoadByProfileLanguagePack();
	}

	public override NodeSlotsFlags OrderExecutionFinish()
	{ 
		return NodeSlotsFlags.S0;
	}

	/// <summary>
	/// The base call runs first, and then the S0 input, the S0-only output and the zero duration
	/// are set.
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
		ProfileLocalisationSetLogicOrder newOrder = ScriptableObject.CreateInstance<ProfileLocalisationSetLogicOrder>();
		newOrder.LogicOrderID = LogicOrderID;
		newOrder.AvailableSignalsIN = AvailableSignalsIN;
		newOrder.AvailableSignalsOUT = AvailableSignalsOUT;

		newOrder.LanguagePackName = LanguagePackName;

		return newOrder;
	}

	public override string ToString()
	{
		return "Profile Language Pack Set";
	}

	#endregion

}
