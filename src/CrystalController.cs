using System;

/// <summary>
/// The crystal balance, kept in database parameter 100 (level 0) like the main-menu code writes
/// it; DefaultValue while nothing is saved.
/// </summary>
public class CrystalController : Singleton<CrystalController>
{
    public const int DefaultValue = 0;

    private const int PARAM_ID = 100;

    /// <summary>
    /// Crystals for one watched free-crystals video.
    /// </summary>
    private const int CRYSTALS_FOR_AD = 1;

    public class CrystalChangedArgs : EventArgs
    {
        public string Value { get; private set; }

        public CrystalChangedArgs(int value)
        {
            Value = value.ToString();
        }
    }

    public event EventHandler<CrystalChangedArgs> CrystalCoroutineChanged;

    public CrystalController()
    {
        Singleton<CrystalController>.Instance = this;
    }

    public int Crystals
    {
        get
        {
            DBParametrData data = Singleton<DBController>.Instance.GetParamData(PARAM_ID, 0);
            return data == null ? DefaultValue : data.IntValue;
        }
    }

    /// <summary>
    /// Writes the record with the default balance when none is saved yet, so code that only
    /// updates an existing record (the main-menu daily bonus) finds it.
    /// </summary>
    private void Start()
    {
        if (Singleton<DBController>.Instance.GetParamData(PARAM_ID, 0) == null)
        {
            AddCrystals(0);
        }
    }

    public void AddCrystals(int count)
    {
        DBParametrData data = Singleton<DBController>.Instance.GetParamData(PARAM_ID, 0);
        if (data == null)
        {
            data = new DBParametrData(PARAM_ID, 0);
            data.IntValue = DefaultValue;
        }
        data.IntValue += count;
        Singleton<DBController>.Instance.AddObject(data, false);
        if (CrystalCoroutineChanged != null)
        {
            CrystalCoroutineChanged(this, new CrystalChangedArgs(data.IntValue));
        }
    }

    /// <summary>
    /// The reward of a watched free-crystals video.
    /// </summary>
    public void OnShowAD()
    {
        AddCrystals(CRYSTALS_FOR_AD);
    }
}
