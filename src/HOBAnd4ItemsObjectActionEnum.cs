/// <summary>
/// HOB inputs for the intro, HOB and outro phases, the final item, and hint.
/// </summary>
public enum HOBAnd4ItemsObjectActionEnum { IntroPhaseSceneObjectClick, IntroPhasePanelObjectClick, HOBPhaseObjectClick, OutroPhaseSceneObjectClick, OutroPhasePanelObjectClick, FinalItemClick, Hint};
