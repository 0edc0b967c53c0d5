// Stand-in for SuperSDK's SuperLoginCallback: the listener of login answers.
namespace com.obdatec.brirevio.supersdk
{
    public interface SuperLoginCallback
    {
        void onComplete(string accountInfoJson);

        void onCancel(string reason);

        void onError(string reason);
    }
}
