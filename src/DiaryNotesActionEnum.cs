/// <summary>
/// Diary note commands: show, hide, add, remove, clear, and scroll left or right.
/// </summary>
public enum DiaryNotesActionEnum {ShowDiaryNotes, AddDiaryNote, RemoveDiaryNote, ClearDiaryNotes, ScrollDiaryNotesRight, ScrollDiaryNotesLeft, HideDiaryNotes}
