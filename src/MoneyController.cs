/// <summary>
/// The gold balance, kept in database parameter 200 (level 0) as the main-menu daily bonus
/// reads it.
/// </summary>
public class MoneyController : Singleton<MoneyController>
{
    private const int PARAM_ID = 200;

    public MoneyController()
    {
        Singleton<MoneyController>.Instance = this;
    }

    /// <summary>
    /// Writes the record when none is saved yet, so code that only updates an existing record (the
    /// main-menu daily bonus) finds it.
    /// </summary>
    private void Start()
    {
        if (Singleton<DBController>.Instance.GetParamData(PARAM_ID, 0) == null)
        {
            AddMoney(0);
        }
    }

    public void AddMoney(int count)
    {
        DBParametrData data = Singleton<DBController>.Instance.GetParamData(PARAM_ID, 0) ?? new DBParametrData(PARAM_ID, 0);
        data.IntValue += count;
        Singleton<DBController>.Instance.AddObject(data, false);
    }
}
