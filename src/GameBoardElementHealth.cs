/// <summary>
/// Health levels one to nine, each member equal to its own number.
/// </summary>
public enum GameBoardElementHealth
{
	Health1 = 1,
	Health2 = 2,
	Health3 = 3,
	Health4 = 4,
	Health5 = 5,
	Health6 = 6,
	Health7 = 7,
	Health8 = 8,
	Health9 = 9
}
