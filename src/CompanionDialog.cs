/*
 * Serializable data for a companion dialog: which companion speaks, and its lines, each a text key
 * shown with an emotion state.
 */
using System;

[Serializable]
public class CompanionDialogLine
{
    public string textkey;
    public CompanionState emotion;
}

[Serializable]
public class CompanionDialog
{
    public CompanionType companion;
    public CompanionDialogLine[] lines;
}
