/*
 * Serializable achievement kinds; its one value is completing HOB without a hint.
 */
using UnityEngine;
using System;

[Serializable]
public enum AchievementType{ completeHOBWithoutHint}
