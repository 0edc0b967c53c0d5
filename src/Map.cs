/// <summary>
/// The root of the location's map: blocks and the objects placed on it.
/// </summary>
public class Map : Singleton<Map>
{
    protected override void Awake()
    {
        instance = this;
    }
}
