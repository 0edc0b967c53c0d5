using System;

/// <summary>
/// The dog's energy as a share of its maximum, and bought unlimited energy: its end time is kept
/// in database parameter 300 (level 0); while it runs energy stays full.
/// </summary>
public class EnergyController : Singleton<EnergyController>
{
    /// <summary>
    /// The energy mode is on in this build, so the energy shop can open.
    /// </summary>
    public static readonly bool ENERGY_DISABLED = false;

    private const int UNLIM_PARAM_ID = 300;

    private const int WEEK_DAYS = 7;

    public float maxEnergy = 100f;

    public float Energy { get; private set; }

    private DBParametrData unlimData;

    public EnergyController()
    {
        Singleton<EnergyController>.Instance = this;
    }

    protected override void Awake()
    {
        base.Awake();
        Energy = maxEnergy;
    }

    private void Start()
    {
        unlimData = Singleton<DBController>.Instance.GetParamData(UNLIM_PARAM_ID, 0);
    }

    public bool IsUnlimited()
    {
        return unlimData != null && UnbiasedTime.UtcNow() < unlimData.DateTimeValue;
    }

    public float GetPercentValue()
    {
        return IsUnlimited() ? 100f : Energy / maxEnergy * 100f;
    }

    public void OnBuyUnlimEnergy(UnlimEnergyType type)
    {
        if (type == UnlimEnergyType.MAX)
        {
            SetUnlimitedUntil(DateTime.MaxValue);
        }
        else
        {
            OnBuyUnlimEnergy(WEEK_DAYS);
        }
    }

    /// <summary>
    /// Adds the days to unlimited energy still running, else counts them from now.
    /// </summary>
    public void OnBuyUnlimEnergy(int days)
    {
        DateTime from = IsUnlimited() ? unlimData.DateTimeValue : UnbiasedTime.UtcNow();
        SetUnlimitedUntil(from == DateTime.MaxValue ? from : from.AddDays(days));
    }

    private void SetUnlimitedUntil(DateTime end)
    {
        if (unlimData == null)
        {
            unlimData = new DBParametrData(UNLIM_PARAM_ID, 0);
        }
        unlimData.DateTimeValue = end;
        Singleton<DBController>.Instance.AddObject(unlimData, false);
        Energy = maxEnergy;
    }

    /// <summary>
    /// Debug action: empties the energy.
    /// </summary>
    public void TestEnergyZero()
    {
        Energy = 0f;
    }
}
