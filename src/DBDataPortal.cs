/// <summary>
/// The portal parts of a level, stored as the object of parameter 4900: created, placed and bagged
/// part guids.
/// </summary>
public class DBDataPortal
{
    public string[] CREATED_PARTS_PARAM_ID;
    public string[] COLLECTED_PARTS_PARAM_ID;
    public string[] PARTS_IN_BAG_PARAM_ID;
}
