/// <summary>
/// The props a background places on the surface.
/// </summary>
public enum TopObjectTypes
{
    PORTAL_CLOUD,
    ROLL
}
