using UnityEngine;

/// <summary>
/// The location's shop: its objects stay hidden while the location loads and Init shows them once
/// it is ready; the tutorial, which has no purchasing, keeps them hidden.
/// </summary>
public class NewShopController : Singleton<NewShopController>
{
    public GameObject[] shopObjects = new GameObject[0];

    protected override void Awake()
    {
        instance = this;
        SetShopActive(false);
    }

    public void Init()
    {
        SetShopActive(!LevelController.ISTutorialStarted());
    }

    private void SetShopActive(bool active)
    {
        foreach (GameObject shopObject in shopObjects)
        {
            shopObject.SetActive(active);
        }
    }
}
