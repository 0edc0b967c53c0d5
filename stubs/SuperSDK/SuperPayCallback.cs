// Stand-in for SuperSDK's SuperPayCallback: the listener of payment answers (JSON).
namespace com.obdatec.brirevio.supersdk
{
    public interface SuperPayCallback
    {
        void payResult(string message);
    }
}
