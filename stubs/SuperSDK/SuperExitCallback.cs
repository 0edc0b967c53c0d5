// Stand-in for SuperSDK's SuperExitCallback: the listener of exit answers.
namespace com.obdatec.brirevio.supersdk
{
    public interface SuperExitCallback
    {
        void onExitComplete(string message);

        void onExitCancel(string message);
    }
}
