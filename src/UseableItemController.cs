/*
 * Creates and tracks the placeable items of a level (beacons, pointers, TNT and lighters), and
 * saves and restores them as DBDataUseableItem records keyed by the current level. It also spawns
 * rockets and boosts, which it does not track. Each Create method instantiates a prefab, then
 * reuses the saved record or makes a new one holding the item's GUID and type, then registers the
 * behaviour in its list. Save walks those lists. OnFinishLoad rebuilds items from the database,
 * and the Remove methods queue records for deletion. GetItemsForBoxSpawn picks item GUIDs for
 * reward boxes against a price budget.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Компонент управляет созданием употребляемых вещей (предметов)
/// </summary>
public class UseableItemController : Singleton<UseableItemController>, ISaveObjectOnPause
{
    public GameObject[] Prefabs;

    public ReturnToBagButtonBehaviour returnToBagButton;

    /// <summary>
    /// Кривая интенсивности света при включении зажигалки
    /// </summary>
    public AnimationCurve LighterCurve;

    public Transform parentForBeacons;

    public AbstractItem[] simpleBoxItems;
    public AbstractItem[] expBoxItems, expBoxItemsInSecondIteration, randomBoxItemReplaceItems;

    private List<BeaconBehaviour> beacons = new List<BeaconBehaviour>();
    private List<PointerBehaviour> pointers = new List<PointerBehaviour>();
    private List<TNTBehaviour> tnts = new List<TNTBehaviour>();
    private List<LighterBehaviour> lighters = new List<LighterBehaviour>();
    private List<AbstractItem> itemsList = new List<AbstractItem>();

    /// <summary>
    /// Конструктор, запоминает себя в статическую область памяти.
    /// </summary>
    public UseableItemController()
    {
        // Registers this component as the singleton instance as soon as Unity constructs it,
        // before Awake runs.
        Singleton<UseableItemController>.Instance = this;
    }

    [ExEvent.ExEventHandler(typeof(ApplicationEvents.InitByLocation))]
    public void InitByLocation(ApplicationEvents.InitByLocation e)
    {
        // Drops every prefab that carries an ActionScrollBehaviour, so later GUID lookups and box
        // spawns never return one.
        Prefabs = Prefabs.ToList().Where(o => o.GetComponent<ActionScrollBehaviour>() == null).ToArray();
    }

    [ExEvent.ExEventHandler(typeof(ApplicationEvents.OnFinishLoad))]
    public void OnFinishLoad(ApplicationEvents.OnFinishLoad e)
    {
        Load();
    }

    /// <summary>
    /// Проверяет, наведен ли тач на какой-либо маяк.
    /// </summary>
    /// <param name="v">Координата на карте, по которой кликнули</param>
    /// <returns>Маяк, если кликнули на него или его кнопку, null если ни один маяк не попадает.</returns>
    public BeaconBehaviour ChechTouchToBeacon(Vector2 v)
    {
        // A beacon is hit if the point is within 0.5 units of the beacon itself, or of a spot 0.7
        // units above its return-to-bag button. The first beacon in placement order that matches
        // wins.
        return beacons.FirstOrDefault(behaviour =>
            Vector2.Distance(behaviour.transform.position, v) < 0.5f ||
            Vector2.Distance(behaviour.button.transform.position + Vector3.up * 0.7f, v) < 0.5f);
    }

    public List<BeaconBehaviour> GetBeaconsList()
    {
        return beacons;
    }

    /// <summary>
    /// Сохранение взрывчатки и зажигалок
    /// </summary>
    public void Save()
    {
        int i = 0;
        // Every tracked beacon writes its own record.
        foreach (BeaconBehaviour beaconBehaviour in beacons)
        {
            beaconBehaviour.Save();
            i++;
        }

        int tntCount = 0;
        foreach (TNTBehaviour tntBehaviour in tnts)
        {
            // Only TNT objects that are still active are saved, so charges that are inactive at
            // save time are not written.
            if (tntBehaviour.gameObject != null && tntBehaviour.gameObject.activeSelf)
            {
                tntBehaviour.Save();
                tntCount++;
            }
        }

        int lighterCount = -1;
        foreach (LighterBehaviour lighterBehaviour in lighters)
        {
            lighterCount++;
            lighterBehaviour.Save();
        }

        int pointerCounter = -1;
        foreach (PointerBehaviour pointerBehaviour in pointers)
        {
            pointerCounter++;
            pointerBehaviour.Save();
        }
    }

    /// <summary>
    /// Загружает данные о зажигалках и взрывчатке с текущей локации
    /// </summary>
    public void LoadIfPossible()
    {
        SaveController saveController = Singleton<SaveController>.Instance;

        // Stops early when the database holds no useable-item records for the current level.
        if (!Singleton<DBController>.Instance.GetObjectsAny<DBDataUseableItem>(LevelController.currentLevel))
            return;

        foreach (DBDataUseableItem data in Singleton<DBController>.Instance.GetObjects<DBDataUseableItem>(LevelController.currentLevel))
        {
            switch (data.Type)
            {
                case UseableItemsTypes.TNT:
                    // TNT gets its position and IntValue through StartCountdownFromLoad, not at
                    // creation as the other item types do. If no prefab matches the guid, nothing
                    // is created for this record.
                    TNTBehaviour tntBehaviour = CreateTNT(PrefabSearcher.Search(Prefabs, data.Guid), data);
                    if (tntBehaviour != null)
                        tntBehaviour.StartCountdownFromLoad(new Vector2(data.PositionX, data.PositionY), data.IntValue);
                    break;
                case UseableItemsTypes.LIGHTER:
                    // Prefabs are matched by the saved GUID. If none matches, the Create method
                    // returns without creating anything and the record is skipped.
                    CreateLighter(PrefabSearcher.Search(Prefabs, data.Guid), new Vector2(data.PositionX, data.PositionY), data.BoolValue, data);
                    break;
                case UseableItemsTypes.BEACON:
                    CreateBeacon(PrefabSearcher.Search(Prefabs, data.Guid), new Vector2(data.PositionX, data.PositionY), data);
                    break;
                case UseableItemsTypes.POINTER:
                    CreatePointer(PrefabSearcher.Search(Prefabs, data.Guid), new Vector2(data.PositionX, data.PositionY), data);
                    break;
            }
        }
    }

    public void RemoveBeacon(BeaconBehaviour beacon)
    {
        Debug.LogError(beacons.Count);
        beacons.Remove(beacon);
        Debug.LogError(beacons.Count);
        // A beacon without a record has nothing to delete from the database.
        if (beacon.data != null)
            Singleton<DBController>.Instance.AddToDeletableList(beacon.data);
    }

    public void RemoveTnt(TNTBehaviour tnt)
    {
        tnts.Remove(tnt);
        Singleton<DBController>.Instance.AddToDeletableList(tnt.data);
    }

    public void RemoveLighter(LighterBehaviour l)
    {
        lighters.Remove(l);
        Singleton<DBController>.Instance.AddToDeletableList(l.data);
    }

    /// <summary>
    /// Создает запальный шнур
    /// </summary>
    /// <param name="tntPrefab">префаб взрывчатки</param>
    /// <param name="data">сохраненные данные или null</param>
    /// <returns>запальный шнур</returns>
    public TNTBehaviour CreateTNT(GameObject tntPrefab, DBDataUseableItem data)
    {
        if (tntPrefab == null)
            return null;
        // No position is given here; TNT is placed later through StartCountdownFromLoad or by the
        // caller.
        GameObject tnt = Instantiate(tntPrefab);
        tnt.SetActive(true);
        TNTBehaviour tntBehaviour = tnt.GetComponent<TNTBehaviour>();

        tntBehaviour.data = data;
        if (tntBehaviour.data == null)
        {
            // A new item gets a fresh record tied to the current level, carrying the prefab's GUID
            // and type so LoadIfPossible can rebuild it.
            tntBehaviour.data = new DBDataUseableItem(LevelController.currentLevel);
            tntBehaviour.data.Guid = tntBehaviour.ItemGUIDString;
            tntBehaviour.data.Type = UseableItemsTypes.TNT;
        }
        tnts.Add(tntBehaviour);

        return tntBehaviour;
    }

    public GameObject CreateBeacon(GameObject beaconPrefab, Vector2 position, DBDataUseableItem data)
    {
        if (beaconPrefab == null)
            return null;

        GameObject beacon = Instantiate(beaconPrefab, position, Quaternion.identity);
        BeaconBehaviour beaconBehaviour = beacon.GetComponent<BeaconBehaviour>();
        
        // The beacon is reparented under parentForBeacons, then placed at the requested position
        // again.
        beacon.transform.SetParent(parentForBeacons);
        beacon.transform.position = position;

        beaconBehaviour.data = data;
        if (data == null)
        {
            beaconBehaviour.data = new DBDataUseableItem(LevelController.currentLevel);
            beaconBehaviour.data.Guid = beaconBehaviour.ItemGUIDString;
            beaconBehaviour.data.Type = UseableItemsTypes.BEACON;
        }

        // Each beacon gets its own copy of the return-to-bag button, placed at the beacon's origin
        // with unit scale. The copy is stored on the beacon so ChechTouchToBeacon can test touches
        // on it.
        GameObject pointer = Instantiate(returnToBagButton.gameObject);
        pointer.transform.SetParent(beacon.transform);
        pointer.transform.localScale = Vector3.one;
        pointer.transform.localPosition = Vector3.zero;
        beaconBehaviour.button = pointer.GetComponent<ReturnToBagButtonBehaviour>();

        beacons.Add(beaconBehaviour);

        // The beacon is activated only after it is registered and its button is attached.
        beacon.SetActive(true);
        SoundsController.instance.PlaySound(AudioTypes.RADIO_PLACE);

        return beacon;
    }

    public int GetBeaconsOnMap()
    {
        return beacons.Count;
    }

    /// <summary>
    /// Запуск ракетновой дроги
    /// </summary>
    /// <param name="rocketPrefab">Префаб одной ракетновой дроги</param>
    /// <param name="position">точка, в которой находится герой</param>
    /// <param name="isFacingRight">правая ли сторона</param>
    /// <returns>ракетная дрога</returns>
    public GameObject CreateRocket(GameObject rocketPrefab, Vector2 position, bool isFacingRight = true)
    {
        if (rocketPrefab == null)
            return null;

        GameObject rocket = Instantiate(rocketPrefab, position, Quaternion.identity);
        rocket.SetActive(true);
        rocket.transform.position = position;
        RocketBehaviour behaviour = rocket.GetComponent<RocketBehaviour>();
        // The direction comes from the dog's current flip state, not from the isFacingRight
        // argument.
        behaviour.IsFacingRight = !DogBehaviour.instance.dogAnimator.FlippedNow();
        if (!behaviour.IsFacingRight)
        {
            // A left-facing rocket is mirrored by negating its x scale before Launch is called.
            Vector3 scale = rocket.transform.localScale;
            scale.x = -scale.x;
            rocket.transform.localScale = scale;
        }
        behaviour.Launch();

        return rocket;
    }

    /// <summary>
    /// Создает зажигалку
    /// </summary>
    /// <param name="position">Позиция, над которойзажигалка появляется</param>
    /// <param name="fireIsActive">горит ли зажигалка</param>
    /// <returns>зажигалку</returns>
    public GameObject CreateLighter(GameObject lighterPrefab, Vector2 position, bool fireIsActive, DBDataUseableItem data)
    {
        if (lighterPrefab == null)
            return null;

        GameObject light = Instantiate(lighterPrefab, position, Quaternion.identity);
        light.SetActive(true);
        LighterBehaviour lighterBehaviour = light.GetComponent<LighterBehaviour>();
        // A lighter restored as unlit has its fire turned off before StartLight runs. This is
        // skipped when the prefab has no fire effect.
        if (!fireIsActive && lighterBehaviour.fireEffect != null)
            lighterBehaviour.DisableFire();

        lighterBehaviour.data = data;
        if (lighterBehaviour.data == null)
        {
            lighterBehaviour.data = new DBDataUseableItem(LevelController.currentLevel);
            lighterBehaviour.data.Guid = lighterBehaviour.ItemGUIDString;
            lighterBehaviour.data.Type = UseableItemsTypes.LIGHTER;
        }

        lighterBehaviour.StartLight();
        lighters.Add(lighterBehaviour);

        return light;
    }

    /// <summary>
    /// Создает еду
    /// </summary>
    /// <returns>еда</returns>
    public GameObject CreateBoost(GameObject foodPrefab)
    {
        if (foodPrefab == null)
            return null;

        // Boosts are not tracked, so Save and LoadIfPossible never see them.
        GameObject food = Instantiate(foodPrefab);
        food.SetActive(true);

        return food;
    }

    public void NewSave()
    {
        Save();
    }

    public void Load()
    {
        LoadIfPossible();
    }

    /// <summary>
    /// Returns the prefab whose GUID matches, searched only among the filtered Prefabs.
    /// </summary>
    public GameObject GetItem(string guid)
    {
        return PrefabSearcher.Search(Prefabs, guid);
    }

    /// <summary>
    /// Builds the contents of a reward box and returns at most two item GUIDs. SIMPLE and EXPENSIVE
    /// boxes draw a first item, then keep adding items that still fit the remaining price budget
    /// until none fit. Only the first two entries of the resulting list are returned.
    /// </summary>
    public string[] GetItemsForBoxSpawn(BoxTypes type)
    {
        List<AbstractItem> itemsForSpawn = new List<AbstractItem>();

        if (!itemsList.Any())
        {
            for (int i = 0; i < Prefabs.Length; i++)
            {
                itemsList.Add(Prefabs[i].GetComponent<AbstractItem>());
            }
        }

        int price = 0;

        switch (type)
        {
            case BoxTypes.SIMPLE:
                {
                    // Budget of 300. The roll over [0, 99) picks one of five items with cumulative
                    // bounds 27.571, 56.142, 70.428 and 84.714. For example a roll of 60 falls
                    // between 56.142 and 70.428 and picks simpleBoxItems[2].
                    price = 300;
                    float rnd = UnityEngine.Random.Range(0f, 99f);
                    if (rnd < 27.571f)
                        itemsForSpawn.Add(simpleBoxItems[0]);
                    else if (rnd < 27.571f + 28.571f)
                        itemsForSpawn.Add(simpleBoxItems[1]);
                    else if (rnd < 27.571f + 28.571f + 14.286f)
                        itemsForSpawn.Add(simpleBoxItems[2]);
                    else if (rnd < 27.571f + 28.571f + 14.286f + 14.286f)
                        itemsForSpawn.Add(simpleBoxItems[3]);
                    else itemsForSpawn.Add(simpleBoxItems[4]);
                    price -= itemsForSpawn[0].GetBuyAbleParams().GetPrice();

                    List<AbstractItem> cantSpawnAbleItems = simpleBoxItems.ToList();
                    while (true)
                    {
                        // Items costing more than what is left are removed permanently. For
                        // example, if the first item costs 100, then 200 remains and every item
                        // priced above 200 is gone before the next random pick.
                        cantSpawnAbleItems.RemoveAll((AbstractItem item) => item.GetBuyAbleParams().GetPrice() > price);
                        if (!cantSpawnAbleItems.Any())
                            break;
                        itemsForSpawn.Add(cantSpawnAbleItems[UnityEngine.Random.Range(0, cantSpawnAbleItems.Count)]);
                        price -= itemsForSpawn[itemsForSpawn.Count - 1].GetBuyAbleParams().GetPrice();
                    }

                    // Every copy of the default random item is replaced by a random choice from
                    // RandomReplaceDefaultItems. The replacements are appended at the end, so they
                    // land after the other picks in the order used for the two returned GUIDs.
                    int count = itemsForSpawn.Count(item => item == Singleton<InventoryItemsController>.Instance.RandomDefaultItem);
                    itemsForSpawn.RemoveAll((AbstractItem item) => item == Singleton<InventoryItemsController>.Instance.RandomDefaultItem);
                    for (int i = 0; i < count; i++)
                    {
                        itemsForSpawn.Add(Singleton<InventoryItemsController>.Instance.RandomReplaceDefaultItems[UnityEngine.Random.Range(0, Singleton<InventoryItemsController>.Instance.RandomReplaceDefaultItems.Length)]);
                    }
                    break;
                }
            case BoxTypes.EXPENSIVE:
                {
                    // Budget of 800. The first item is expBoxItems[0] for a roll below 33.3,
                    // expBoxItems[1] below 66.6, and otherwise a random randomBoxItemReplaceItems
                    // entry.
                    price = 800;
                    float rnd = UnityEngine.Random.Range(0f, 99f);

                    if (rnd < 33.3f)
                        itemsForSpawn.Add(expBoxItems[0]);
                    else if (rnd < 33.3f * 2)
                        itemsForSpawn.Add(expBoxItems[1]);
                    else
                        itemsForSpawn.Add(randomBoxItemReplaceItems[UnityEngine.Random.Range(0, randomBoxItemReplaceItems.Length)]);
                    price -= itemsForSpawn[0].GetBuyAbleParams().GetPrice();
                    List<AbstractItem> cantSpawnAbleItems = expBoxItemsInSecondIteration.ToList();
                    // Weights that run in step with expBoxItemsInSecondIteration by index. Each
                    // removal below is applied to both lists so they stay aligned.
                    List<float> probabilities = new List<float> { 12.5f, 12.5f, 25f, 25f, 12.5f, 12.5f };
                    Stack<int> itemsForDeleteIndexes = new Stack<int>();
                    while (true)
                    {
                        for (int i = 0; i < cantSpawnAbleItems.Count; i++)
                        {
                            if (cantSpawnAbleItems[i].GetBuyAbleParams().GetPrice() > price)
                            {
                                // Indexes are pushed in ascending order. Popping them therefore
                                // removes the highest index first, which keeps the remaining
                                // pushed indexes valid during the removals.
                                itemsForDeleteIndexes.Push(i);
                            }
                        }
                        if (itemsForDeleteIndexes.Any())
                        {
                            for (int i = itemsForDeleteIndexes.Count - 1; i >= 0; i--)
                            {
                                int index = itemsForDeleteIndexes.Pop();
                                cantSpawnAbleItems.RemoveAt(index);
                                probabilities.RemoveAt(index);
                            }
                        }

                        if (!cantSpawnAbleItems.Any())
                            break;
                        // Weighted pick: a roll over the remaining total is walked through the
                        // weights, subtracting each one that does not exceed it. For example, with
                        // weights 12.5, 12.5, 25, … a roll of 30 becomes 29.99, then 17.49, then
                        // 4.99, and the 25 entry at index 2 is chosen. If no weight exceeds the
                        // roll, index 0 is used.
                        float rndForChance = Random.Range(0f, probabilities.Sum()) - 0.01f;
                        int index2 = 0;
                        for (int i = 0; i < probabilities.Count; i++)
                        {
                            if (probabilities[i] > rndForChance)
                            {
                                index2 = i;
                                break;
                            }
                            rndForChance -= probabilities[i];
                        }
                        itemsForSpawn.Add(cantSpawnAbleItems[index2]);
                        price -= itemsForSpawn[itemsForSpawn.Count - 1].GetBuyAbleParams().GetPrice();
                    }
                    break;
                }
            case BoxTypes.RARE:
                {
                    // A rare box holds one item chosen by InventoryItemsController, with no budget
                    // applied.
                    itemsForSpawn.Add(Singleton<InventoryItemsController>.Instance.GetRandomItem());
                    break;
                }
            case BoxTypes.TASK_DYNAMIT:
                {
                    // Task boxes always hold one fixed item, looked up by its GUID among Prefabs.
                    itemsForSpawn.Add(GetItem("3e0b77f5-a475-4adb-bbe2-775be236cf06").GetComponent<AbstractItem>());
                    break;
                }
            case BoxTypes.TASK_EAT:
                {
                    itemsForSpawn.Add(GetItem("e270eb43-8b06-470a-b21c-8eedb17b6b97").GetComponent<AbstractItem>());
                    break;
                }
        }

        int count2 = itemsForSpawn.Count;
        // Caps the result at two. For example, four picked items yield only the first two GUIDs.
        count2 = count2 > 2 ? 2 : count2;
        string[] array = new string[count2];
        for (int i = 0; i < count2; i++)
        {
            array[i] = itemsForSpawn[i].ItemGUID.ToString();
        }
        return array;
    }


    public void CreatePointer(GameObject prefab, Vector3 position, DBDataUseableItem data)
    {
        if (prefab == null)
            return;

        GameObject gameObject = Instantiate(prefab, position, Quaternion.identity);
        PointerBehaviour pointerBehaviour = gameObject.GetComponent<PointerBehaviour>();

        pointerBehaviour.data = data;
        if (pointerBehaviour.data == null)
        {
            pointerBehaviour.data = new DBDataUseableItem(LevelController.currentLevel);
            pointerBehaviour.data.Guid = pointerBehaviour.ItemGUIDString;
            pointerBehaviour.data.Type = UseableItemsTypes.POINTER;
        }
        // Like beacons, each pointer gets its own return-to-bag button at its origin, and is
        // activated only after it is registered.
        GameObject pointer = Instantiate(returnToBagButton.gameObject);
        pointer.transform.SetParent(gameObject.transform);
        pointer.transform.localScale = Vector3.one;
        pointer.transform.localPosition = Vector3.zero;
        pointerBehaviour.button = pointer.GetComponent<ReturnToBagButtonBehaviour>();

        pointers.Add(pointerBehaviour);

        gameObject.SetActive(true);
    }

    public void DeleteLighter(LighterBehaviour lighterBehaviour)
    {
        // Only removes the lighter from tracking. Unlike RemoveLighter, its record is not queued
        // for deletion.
        lighters.Remove(lighterBehaviour);
    }

    public void RemovePointer(PointerBehaviour pointerBehaviour)
    {
        pointers.Remove(pointerBehaviour);
        // A pointer without a record has nothing to delete from the database.
        if (pointerBehaviour.data != null)
        {
            Singleton<DBController>.Instance.AddToDeletableList(pointerBehaviour.data);
            Debug.LogError("AddToDeletable");
        }
    }
}
