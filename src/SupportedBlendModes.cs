/// <summary>
/// Three supported blend modes: normal, additive and multiply blending.
/// </summary>
public enum SupportedBlendModes{Normal, Additive, Multiply}
