using UnityEngine;

/// <summary>
/// The dog's eating: a window stops it, and a finished meal leaves a bowl (misk) by the dog.
/// </summary>
public class AutoEatController : Singleton<AutoEatController>
{
    public GameObject miskPrefab;

    public AutoEatController()
    {
        Singleton<AutoEatController>.Instance = this;
    }

    public void CreateMisk()
    {
        Instantiate(miskPrefab, DogBehaviour.instance.rigidbody2D.position, Quaternion.identity);
    }

    /// <summary>
    /// Lets a looping eat animation play out to its end.
    /// </summary>
    public void StopEat()
    {
        if (Singleton<DogFoodAnimLooper>.Instance != null)
        {
            Singleton<DogFoodAnimLooper>.Instance.StopLoop();
        }
    }
}
