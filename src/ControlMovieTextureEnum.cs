/// <summary>
/// Movie texture commands: play, stop, reset, set looping, set sound audio item.
/// </summary>
public enum ControlMovieTextureEnum{ Play, Stop, Reset, SetLoop, SetSoundAudioItem}
