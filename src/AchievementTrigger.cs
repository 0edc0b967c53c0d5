/// <summary>
/// Этот триггер работает только в течении некоторого времени, после чего отключается.
/// </summary>
public class AchievementTrigger : WorldButtonTrigger
{
    protected override bool CanOpen()
    {
        //2284 >= 2284 - отключаем, когда вышла версия с бесконечным циклом авторизации в FB
        if (DBController.Instance.GetGameVersion() >= 2284)
            return false;
        return base.CanOpen();
    }
}
