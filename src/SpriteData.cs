/// <summary>
/// Three serializable string fields naming a sprite, its atlas and animation.
/// </summary>
[System.Serializable]
public class SpriteData
{
    public string SpriteName;
    public string SpriteAtlasName;
    public string SpriteAnimationName;
}
