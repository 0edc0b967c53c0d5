/// <summary>
/// Stores a location version is published for.
/// </summary>
public enum Platforms
{
    GOOGLE_PLAY
}
