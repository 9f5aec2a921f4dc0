/// <summary>
/// Profile activation results from 1 to 3: success, empty name, name not found.
/// </summary>
public enum  ActivateProfileResultEnum {Succefull=1,EmptyName=2, NameNotFound = 3};
