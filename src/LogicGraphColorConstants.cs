/*
 * Shared colors for the logic graph's profile difficulty order nodes: the query orders get blue
 * shades and the set orders orange ones, and each SetFlag variant is a lighter shade of its plain
 * counterpart.
 */
using UnityEngine;

/// <summary>
/// Farby uzlov logickeho grafu
/// </summary>
public static class LogicGraphColorConstants
{
    public static readonly Color ProfileDifficultyQueryLogicOrderColor = new Color(0.4f, 0.6f, 1.0f);

    public static readonly Color ProfileDifficultySetLogicOrderColor = new Color(1.0f, 0.6f, 0.4f);

    public static readonly Color ProfileDifficultySetFlagQueryLogicOrderColor = new Color(0.5f, 0.8f, 1.0f);

    public static readonly Color ProfileDifficultySetFlagSetLogicOrderColor = new Color(1.0f, 0.8f, 0.5f);
}
