/// <summary>
/// Audio categories numbered 1 to 3: sound, music and ambient.
/// </summary>
public enum PlayAudioTypeEnum{ Sound = 1, Music = 2, Ambient = 3}
