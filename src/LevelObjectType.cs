/// <summary>
/// Numbers the kinds of level objects; zero stands for no object.
/// </summary>
public enum LevelObjectType
{
	None = 0,
	House1 = 1,
	Tree1 = 2,
	Rock1 = 3,
	Ground1 = 4,
	Fire1 = 5,
	Character = 6,
}
