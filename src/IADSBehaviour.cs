/// <summary>
/// A rewarded-ad service as InGameAdController drives it; the result of ShowAD comes back
/// through InGameAdController.OnFinish.
/// </summary>
public interface IADSBehaviour
{
    void PreInit();

    void Init();

    bool ShowAD();

    bool isReady();

    bool IsShowing();
}
