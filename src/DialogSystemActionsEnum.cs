/*
 * Serializable dialog commands: start a dialog, or skip or continue the current one.
 */
using System;

[Serializable]
public enum DialogSystemActionsEnum{StartDialog,SkipCurrentDialog,ContinueInCurrentDialog}
