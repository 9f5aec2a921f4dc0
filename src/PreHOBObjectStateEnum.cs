/// <summary>
/// PreHOB object state: placed is 0 and collected is 1.
/// </summary>
public enum PreHOBObjectStateEnum {Placed=0,Collected=1}
