/*
 * Serializable achievement events: HOB minigame start, HOB minigame end, hint used.
 */
using UnityEngine;
using System;

[Serializable]
public enum AchievementEventType{
	startHOBMinigame,
	endHOBMinigame,
	usedHintInMinigame,
}
