// Stand-in for SuperSDK (Tutti): pay and share are recorded; a payment answers unpaid to the listener object's payResult a frame later.
using System.Collections.Generic;
using StubsCommon;
using UnityEngine;

namespace com.obdatec.brirevio.supersdk
{
    public class SuperSDK : MonoBehaviour
    {
        static readonly List<string> calls = new List<string>();

        static SuperSDK()
        {
            EngineHost.OnReset += calls.Clear;
        }

        public void share()
        {
            calls.Add("share");
        }

        /// <summary>payIndex is the product's number; the answer goes to the SuperPayCallback on the object named listener.</summary>
        public void pay(int payIndex, string listener)
        {
            calls.Add("pay " + payIndex);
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
