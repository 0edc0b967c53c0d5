/*
 * Shows a pointing arrow on each sticker until the player clicks it, and keeps clicks in
 * PlayerPrefs. Init skips stickers already marked as shown. For the others it hooks the child
 * Button's click and attaches a StickerArrowShow, whose enable calls VisibleArrow(type, true). A
 * click saves the flag and removes the arrow, so the next Init gives that sticker neither hook.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class StickersManager : Singleton<StickersManager>
{
    [SerializeField] List<StickerWidget> _stickers;
    [SerializeField] GameObject _arrowPrefab;
    private const string PLAYERPREFS_PREFIX = "StickersShow_";
    /// <summary>
    /// Holds at most one arrow per sticker type; VisibleArrow creates it on first request and
    /// removes it on click.
    /// </summary>
    private Dictionary<StickerType, GameObject> _arrowList;

    void Awake()
    {
        Singleton<StickersManager>.Instance = this;
    }

    private void Start()
    {
        Init();
    }


    public void ActivateSticker(StickerType type)
    {
        // First throws InvalidOperationException when no entry matches type.
        _stickers.First(s => s.StickerTypeValue == type).GO.SetActive(true);
    }

    public void Init()
    {
        _arrowList = new Dictionary<StickerType, GameObject>();

        foreach (var sticker in _stickers)
        {
            if (GetStickerShow(sticker.StickerTypeValue) == true)
                continue;

            Button btn = sticker.GO.GetComponentInChildren<Button>();
            // Copied into a local so that each click delegate keeps its own sticker type.
            StickerType stickerType = sticker.StickerTypeValue;
            btn.onClick.AddListener(delegate { StickerClick(stickerType); });

            StickerArrowShow script = sticker.GO.AddComponent<StickerArrowShow>();
            script.Init(sticker.StickerTypeValue, VisibleArrow);
        }
    }

    void StickerClick(StickerType stickerType)
    {
        SetStickerShow(stickerType, true);
        VisibleArrow(stickerType, false);
    }

    bool GetStickerShow(StickerType stickerType)
    {
        // The key is the prefix plus the enum value's name; a missing key, or any stored value
        // other than 1, counts as not shown.
        if (PlayerPrefs.HasKey(PLAYERPREFS_PREFIX + stickerType) == true)
            return PlayerPrefs.GetInt(PLAYERPREFS_PREFIX + stickerType) == 1 ? true : false;
        else
            return false;
    }

    void SetStickerShow(StickerType stickerType, bool status)
    {
        PlayerPrefs.SetInt(PLAYERPREFS_PREFIX + stickerType, status == true ? 1 : 0);
        PlayerPrefs.Save();
    }

    void VisibleArrow(StickerType stickerType, bool status)
    {
        if (status == true)
        {
            // Re-enabling reuses the existing arrow instead of spawning a second one.
            if (_arrowList.ContainsKey(stickerType) == true) 
            {
                _arrowList[stickerType].SetActive(true);   
            }
            else
            {
                var arrow = Instantiate(_arrowPrefab, GetStickersWidget(stickerType).GO.transform, false);
                arrow.transform.localScale = new Vector3(150, 150, 150);
                arrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(50, 0);
                _arrowList.Add(stickerType, arrow);
            }
        }
        else
        {
            if (_arrowList.ContainsKey(stickerType) == true)
            {
                // Disables the sticker's StickerArrowShow so that reactivating the object no
                // longer requests an arrow.
                GetStickersWidget(stickerType).GO.GetComponentInChildren<StickerArrowShow>().enabled = false;
                Destroy(_arrowList[stickerType]);
                _arrowList.Remove(stickerType);
            }
        }
    }

    StickerWidget GetStickersWidget(StickerType stickerType)
    {
        if (stickerType == StickerType.NONE)
            return null;
        for (int i = 0; i < _stickers.Count; i++)
        {
            if (_stickers[i].StickerTypeValue == stickerType)
                return _stickers[i];
        }
        return null;
    }
}
