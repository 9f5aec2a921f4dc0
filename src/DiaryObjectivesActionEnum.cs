/// <summary>
/// Diary objective commands: show, hide, add, remove, clear, and mark as fulfilled.
/// </summary>
public enum DiaryObjectivesActionEnum {ShowDiaryObjectives, AddDiaryObjective, RemoveDiaryObjective, MarkAsFulfilled, HideDiaryObjectives, ClearDiaryObjectives}
