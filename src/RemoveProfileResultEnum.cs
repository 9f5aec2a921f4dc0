/// <summary>
/// Profile removal results from 1 to 4: success, empty name, currently active, not found.
/// </summary>
public enum RemoveProfileResultEnum {Succefull=1, EmptyName=2,CurrentlyActive=3, NotFound=4};
