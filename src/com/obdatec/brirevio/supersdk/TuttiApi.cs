/*
 * Bridges the game to the SuperSDK component it adds to its own object in Awake, where it also
 * registers itself as the singleton instance. It implements the SDK's login, exit and pay
 * callbacks, and only logs login and exit results. Purchases go out by store ID through
 * PayBilling. They come back as JSON to payResult, which completes the matching product in
 * DonatPopup.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using com.obdatec.brirevio.supersdk;
using System;

namespace com.obdatec.brirevio.supersdk
{
    [Serializable]
    public class BillingProducts
    {
        public int id;
        public string storeId;
        public string description;
        public string price;
    }

    public class TuttiApi : Singleton<TuttiApi>, SuperLoginCallback, SuperExitCallback, SuperPayCallback
    {
        private SuperSDK superSdk;
        // в inspector список продуктов
        public List<BillingProducts> billingProducts;

        protected override void Awake()
        {
            Instance = this;

            superSdk = gameObject.AddComponent<SuperSDK>();
        }

        void Start()
        {
        }

        public void Share()
        {
            superSdk.share();
        }

        public void PayBilling(string numBilling)
        {
            // Translates the store ID to the product's numeric id from the inspector list; the
            // object's name goes along with it.
            superSdk.pay(billingProducts.Find(x => x.storeId == numBilling).id, transform.name);
        }

        #region Login

        public void onComplete(string accountInfoJson)
        {
            Debug.Log("Login complited: " + accountInfoJson);
        }

        public void onCancel(string reason)
        {
            Debug.Log("Login cancel: " + reason);
        }

        public void onError(string reason)
        {
            Debug.Log("Login error: " + reason);
        }

		#endregion

		#region Exit

        public void onExitComplete(string message)
        {
            Debug.Log("Exit complete: " + message);
        }

        public void onExitCancel(string message)
        {
            Debug.Log("Exit cancel: " + message);
        }

        #endregion

        #region payment

        public void payResult(string message)
        {
            Debug.Log("payResult");

            JsonData jsonData = JsonMapper.ToObject(message);
            bool result = (bool) jsonData["result"];
            string failReason = string.Empty;

            // failReason is read only on failure, so a successful payload need not contain it.
            if (!result)
                failReason = (string) jsonData["failReason"];
            int payIndex = (int) jsonData["payIndex"];
            Debug.Log(string.Empty + result + "  " + failReason + "  " + payIndex);

            if (result)
            {
                // payIndex counts from 1 in the billingProducts list, so 1 means the first entry.
                // Its description, not its storeId, is what DonatPopup receives.
                String id = billingProducts[payIndex - 1].description;

                DonatPopup.FinishBuy(id, true, false);
            }
            else
            {
                Debug.Log("purchase fail");
            }
        }

        #endregion
    }
}
