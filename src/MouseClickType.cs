/*
 * Serializable mouse input kinds: left, right or middle click, or pinch.
 */
using System;
[Serializable]
public enum MouseClickType{ LeftClick, RightClick, MiddleClick, Pinch}
