/// <summary>
/// Sound group names: ToString() gives the group SoundManager.LoadFromGroup looks up, the same
/// names other units pass as strings ("MetallHit", "Water").
/// </summary>
public enum Sounds
{
    MetallHit,
    Water
}
