/// <summary>
/// Show the diary panel or its map, objectives, guide or notes, or hide it.
/// </summary>
public enum DiaryPanelActionEnum{ ShowDiaryPanel, ShowMap, ShowObjectives, ShowGuide, ShowNotes, HideDiaryPanel}
