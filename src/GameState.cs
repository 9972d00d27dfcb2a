/*
 * Holds static game-wide settings, including the roomSpeed divisor used for fade timing, plus a
 * struct pairing integer coordinates with a name.
 */
using System.Collections;

public static class GameState
{
	public static int roomSpeed = 30;
	public static ArrayList levelsData = new ArrayList();
	public static int currentLevel = 3;
	public static int levelsCount = 3;
}

public struct LevelObject
{
	public int x;
	public int y;
	public string name;

	public LevelObject(int x, int y, string name)
	{
		this.x = x;
		this.y = y;
		this.name = name;
	}
}
