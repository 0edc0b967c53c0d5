using UnityEngine;

/// <summary>
/// Dynamite: from the bag it is set where the dog stands and blows up its zone of the map when its
/// countdown ends; the seconds left are saved (IntValue) and the countdown goes on after a load.
/// </summary>
public class TNTBehaviour : AbstractItem, IBuyAble
{
    public Sprite icon;

    /// <summary>
    /// Seconds from setting to explosion.
    /// </summary>
    public int countdown = 3;

    public int explodeRadius = 2;

    private float timeLeft;
    private bool counting;

    public override Sprite GetIcon()
    {
        return icon;
    }

    public override bool ClickFromPanel()
    {
        TNTBehaviour tnt = Singleton<UseableItemController>.Instance.CreateTNT(gameObject, null);
        tnt.StartCountdown(DogBehaviour.DOG_POS_IN_CURRENT_FRAME);
        return true;
    }

    public void StartCountdown(Vector2 position)
    {
        StartCountdownFromLoad(position, countdown);
    }

    public void StartCountdownFromLoad(Vector2 position, int secondsLeft)
    {
        transform.position = position;
        timeLeft = secondsLeft;
        counting = true;
    }

    private void Update()
    {
        if (!counting)
            return;

        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
        {
            Explode();
        }
    }

    private void Explode()
    {
        counting = false;
        MapController.Instance.ExplodeZone(explodeRadius, transform.position, false, false, null, false, false, false, true);
        Singleton<UseableItemController>.Instance.RemoveTnt(this);
        Destroy(gameObject);
    }

    public void Save()
    {
        data.PositionX = transform.position.x;
        data.PositionY = transform.position.y;
        data.IntValue = Mathf.CeilToInt(timeLeft);
        Singleton<DBController>.Instance.AddObject(data, false);
    }
}
