/// <summary>
/// Data structure for one level object
/// </summary>
public class LevelData
{
    public float x = 0;
    public float y = 0;
    public LevelObjectType name = LevelObjectType.None;
}
