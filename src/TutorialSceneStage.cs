/*
 * Holds the serialized settings for one tutorial scene stage: dialog texts, an item identifier,
 * three arrow objects, a tutorial type, feature flags, the dialog speaker, the cloud position and
 * the sounder.
 */
using System;
using UnityEngine;

[Serializable]
public class TutorialSceneStage
{
    public bool haveStartDialog;
    public String startTexts;
    public String endTexts;
    public String itemGUID;
    public GameObject arrow;
    public GameObject arrowSecondStage;
    public GameObject arrowThirdStage;
    public Boolean tntArrow;
    public TutorialSceneTypes type;
    public Boolean SellItem;
    public Boolean ShopTutorial;
    public Boolean BlockedInventory;
    public Transform DialogNPC;
    public Vector3 cloudPosition;
    public bool blockFoodTutorial;
    public NPCSounder dialogSounder;
}
