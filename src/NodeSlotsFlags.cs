using System;

/// <summary>
/// One bit per slot: S0 is 1 and S7 is 128, and S0|S2 is 5. None (0) is no slot.
/// </summary>
[FlagsAttribute]
public enum NodeSlotsFlags
{
	None = 0,
	S0 = 1,
	S1 = 2,
	S2 = 4,
	S3 = 8,
	S4 = 16,
	S5 = 32,
	S6 = 64,
	S7 = 128
}
