using UnityEngine;

/// <summary>
/// A rocket: from the bag it is launched from the dog's place the way the dog faces and flies level
/// at speed (AutoDestroyRocket on the prefab removes it later).
/// </summary>
public class RocketBehaviour : AbstractItem, IBuyAble
{
    public Sprite icon;

    public float speed = 6f;

    public bool IsFacingRight { get; set; }

    public override Sprite GetIcon()
    {
        return icon;
    }

    public override bool ClickFromPanel()
    {
        return Singleton<UseableItemController>.Instance.CreateRocket(gameObject, DogBehaviour.DOG_POS_IN_CURRENT_FRAME) != null;
    }

    public void Launch()
    {
        GetComponent<Rigidbody2D>().velocity = (IsFacingRight ? Vector2.right : Vector2.left) * speed;
    }
}
