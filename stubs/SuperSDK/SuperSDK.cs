// Stand-in for SuperSDK (Tutti): share does nothing; a payment answers unpaid to the listener object's payResult a frame later.
using StubsCommon;
using UnityEngine;

namespace com.obdatec.brirevio.supersdk
{
    public class SuperSDK : MonoBehaviour
    {
        public void share()
        {
        }

        /// <summary>payIndex is the product's number; the answer goes to the SuperPayCallback on the object named listener.</summary>
        public void pay(int payIndex, string listener)
        {
            SdkAnswers.Later(() =>
            {
                GameObject target = GameObject.Find(listener);
                SuperPayCallback callback = target == null ? null : target.GetComponent<SuperPayCallback>();
                if (callback != null)
                {
                    callback.payResult("{\"result\":false,\"failReason\":\"not paid\",\"payIndex\":" + payIndex + "}");
                }
            });
        }
    }
}
