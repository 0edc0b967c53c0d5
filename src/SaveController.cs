using UnityEngine;

/// <summary>
/// Ids of the saved parameters the main menu and locations share: the chosen dog, the bought dogs
/// and, at SECOND_LOCATION_BOUGHT + a location index, a bought location.
/// </summary>
public class SaveController : Singleton<SaveController>
{
    public const int CHOISED_DOG = 7100;
    public const int BOUGHT_DOG = 7200;
    public const int SECOND_LOCATION_BOUGHT = 7300;
}
