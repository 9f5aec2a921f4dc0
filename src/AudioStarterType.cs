/// <summary>
/// Types of audio muniplations available in action StartAudio.
/// </summary>
public enum AudioStarterType{
	/// <summary>
	/// Music is 0 and Sound is 1, whereas PlayAudioTypeEnum numbers them 2 and 1.
	/// </summary>
	Music,Sound
}
