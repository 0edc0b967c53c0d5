/// <summary>
/// The grandma in the location; achievement awards appear at her position.
/// </summary>
public class GrandmaCharacterController : Singleton<GrandmaCharacterController>
{
    public GrandmaCharacterController()
    {
        instance = this;
    }
}
