/// <summary>
/// Serializable facing for a companion, either left or right.
/// </summary>
[System.Serializable]
public enum CompanionDirection
{
    Left,
    Right
}
