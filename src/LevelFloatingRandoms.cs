/// <summary>
/// A floating object a level may lay: pool type name, relative chance, scale range, height range
/// above the floor and the distance to the next floating object.
/// </summary>
[System.Serializable]
public class LevelFloatingRandoms {
    public string type;
    public float chance;
    public float minScale, maxScale;
    public float minHeight, maxHeight;
    public float spacing;

    public LevelFloatingRandoms(string type, float chance, float minScale, float maxScale, float minHeight, float maxHeight, float spacing) {
        this.type = type;
        this.chance = chance;
        this.minScale = minScale;
        this.maxScale = maxScale;
        this.minHeight = minHeight;
        this.maxHeight = maxHeight;
        this.spacing = spacing;
    }
}
