/*
 * Singleton holding the serialized list of store products, each with a title, store ID, price text
 * and consumable flag; Awake sets instance without calling base.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class AmazonApi : Singleton<AmazonApi>
{
    [Serializable]
    public class BillingProdict
    {
        public string title;
        public string storeId;
        public bool isConsumable;
        public string price;
    }
    
    public List<BillingProdict> billingProducts;

    protected override void Awake()
    {
        instance = this;
    }
}
