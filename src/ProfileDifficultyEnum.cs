/// <summary>
/// Difficulty levels numbered 1 to 3: casual, normal and expert.
/// </summary>
public enum ProfileDifficultyEnum {Casual=1, Normal =2, Expert=3};
