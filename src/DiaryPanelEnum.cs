/// <summary>
/// The four diary pages: objectives, notes, map and guide.
/// </summary>
public enum DiaryPanelEnum{Objectives, Notes, Map, Guide}
