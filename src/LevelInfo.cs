/// <summary>
/// One level of the story: its ambiance, death floor and the tables the generator lays it from.
/// </summary>
[System.Serializable]
public class LevelInfo : Level {
  public int envId = -1; // ambiance index; -1 keeps the current one
  public float deathFloorHeight;
  public LevelRandoms[] blocks;
  public LevelFloatingRandoms[] floatings;
}
