/// <summary>
/// Length of bought unlimited energy: a week, or for good.
/// </summary>
public enum UnlimEnergyType
{
    WEEK,
    MAX
}
