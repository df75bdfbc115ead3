/// <summary>
/// A ground block a level may lay: pool type name, relative chance, Main scale range (about 100 a
/// unit), starting state and move range.
/// </summary>
[System.Serializable]
public class LevelRandoms {
    public string type;
    public float chance;
    public float minWidth, maxWidth;
    public float minHeight, maxHeight;
    public int blockState;
    public float moveRange;

    public LevelRandoms(string type, float chance, float minWidth, float maxWidth, float minHeight, float maxHeight, int blockState = 0, float moveRange = 0f) {
        this.type = type;
        this.chance = chance;
        this.minWidth = minWidth;
        this.maxWidth = maxWidth;
        this.minHeight = minHeight;
        this.maxHeight = maxHeight;
        this.blockState = blockState;
        this.moveRange = moveRange;
    }
}
