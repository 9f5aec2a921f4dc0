/// <summary>
/// Diary map commands, including locking, unlocking and transporting to map locations.
/// </summary>
public enum DiaryMapActionEnum {ShowDiaryMap, HideDiaryMap, AddDiaryMap, ClearDiaryMap, UnlockDiaryMapLocation, LockDiaryMapLocation, TransportToMapLocation}
