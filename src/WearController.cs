using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;

/// <summary>
/// Which wears the player owns and which the dog wears, saved as JSON in database parameter 1900
/// (the list DogsController reads at start). The wears themselves are DogsController.wears.
/// </summary>
public class WearController : Singleton<WearController>
{
    private const int PARAM_ID = 1900;

    [Serializable]
    public class WearSaveData
    {
        public string guid;
        public WearState state;
    }

    /// <summary>
    /// Wear guid, old state, new state.
    /// </summary>
    public event Action<string, WearState, WearState> OnWearChange;

    private List<WearSaveData> saves;

    public WearController()
    {
        Singleton<WearController>.Instance = this;
    }

    private List<WearSaveData> Saves
    {
        get
        {
            if (saves == null)
            {
                DBParametrData data = Singleton<DBController>.Instance.GetParamData(PARAM_ID, 0);
                saves = data == null
                    ? new List<WearSaveData>()
                    : (List<WearSaveData>)DBController.DeserializeObject<List<WearSaveData>>(data.StringValue);
            }
            return saves;
        }
    }

    public WearState GetState(string guid)
    {
        WearSaveData save = Saves.FirstOrDefault(s => s.guid == guid);
        return save == null ? WearState.NotSold : save.state;
    }

    public WearBehaviour GetWearBehaviour(string guid)
    {
        return Singleton<DogsController>.Instance.wears.FirstOrDefault(w => w.ItemGUIDString == guid);
    }

    /// <summary>
    /// The first wear not bought yet that raises the buff; null when every such wear is owned.
    /// </summary>
    public WearBehaviour GetNotSoldItemByBuff(BuffType buff)
    {
        return Singleton<DogsController>.Instance.wears.FirstOrDefault(
            w => GetState(w.ItemGUIDString) == WearState.NotSold && GetBuffValue(w, buff) > 0);
    }

    private static int GetBuffValue(WearBehaviour wear, BuffType buff)
    {
        switch (buff)
        {
            case BuffType.FOOD_MAX:
                return wear.FoodModifyVersion.Value;
            case BuffType.HP_MAX:
                return wear.HPModifyVersion.Value;
            case BuffType.BAG_MAX:
                return wear.BagModifyVersion.Value;
            case BuffType.EYE:
                return wear.EyeModifyVersion.Value;
            default:
                return wear.FearModifyVersion.Value;
        }
    }

    /// <summary>
    /// Owns the wear and puts it on; a wear worn in the same slot comes off (stays owned). Saved
    /// at once, as a purchase.
    /// </summary>
    public void SetWearAsBoughtAndPutOn(WearBehaviour wear)
    {
        List<WearBehaviour> usedWears = Singleton<DogsController>.Instance.usedWears;
        foreach (WearBehaviour other in usedWears.Where(w => w != wear && w.RealSlot == wear.RealSlot).ToList())
        {
            usedWears.Remove(other);
            SetState(other.ItemGUIDString, WearState.Sold);
        }
        if (!usedWears.Contains(wear))
        {
            usedWears.Add(wear);
        }
        SetState(wear.ItemGUIDString, WearState.Used);
        Save();
    }

    private void SetState(string guid, WearState state)
    {
        WearSaveData save = Saves.FirstOrDefault(s => s.guid == guid);
        if (save == null)
        {
            save = new WearSaveData { guid = guid, state = WearState.NotSold };
            Saves.Add(save);
        }
        WearState oldState = save.state;
        save.state = state;
        if (OnWearChange != null)
        {
            OnWearChange(guid, oldState, state);
        }
    }

    private void Save()
    {
        DBParametrData data = Singleton<DBController>.Instance.GetParamData(PARAM_ID, 0) ?? new DBParametrData(PARAM_ID, 0);
        data.StringValue = JsonMapper.ToJson(Saves);
        Singleton<DBController>.Instance.AddObject(data, false);
    }
}
