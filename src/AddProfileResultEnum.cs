/// <summary>
/// Profile creation results from 1 to 6: success, then five reasons for rejection.
/// </summary>
public enum AddProfileResultEnum {Succefull=1, EmptyName=2, DuplicitName=3, WrongCharacters=4, NameTooLong=5, TooManyProfiles=6};
