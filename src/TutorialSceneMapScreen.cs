/*
 * Runs a tutorial popup that shows a portal and its parts. Show activates the screen; OnEnable
 * then stretches it over noTrashParent and registers it as a popup. Show picks the buttons by type
 * and either calls Click at once or plays an opening animation and a background fade. Click opens
 * the location choice window or shows the portal parts, animating bag parts into their slots or
 * rocking the circle. SecondClick stops the rocking, hands control back to the tutorial controller
 * and the stored callback, and deactivates the screen, which OnDisable unregisters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TutorialSceneMapScreen : Singleton<TutorialSceneMapScreen>
{
    public Image bg;
    public Image icon;

    public Animator animator;
    public Sprite ballSprite;
    [SerializeField] private Sprite[] _modeStageSprite;
    [SerializeField] private GameObject _firstContainer;
    [SerializeField] private GameObject _secondContainer;
    [SerializeField] private Transform _circleContainer;
    [SerializeField] private GameObject _closeButton;
    [SerializeField] private GameObject _secondClickButton;
    [SerializeField] private Image[] _partsPortal;
    private TutorialSceneTypes _tutorialSceneType;
    private Action _showCallback;

    private List<String> _partsInBag;
    public Transform noTrashParent;

    /// <summary>
    /// Setting Instance in the constructor makes it available from object creation, before Awake.
    /// </summary>
    public TutorialSceneMapScreen()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        waitClose = true;
     
        InterfaceController.instance.ForceSetActiveAlertPopupCamera(true);
        
        GetComponentInParent<Canvas>().enabled = true;
        (transform as RectTransform).SetParent(noTrashParent);
        transform.SetAsLastSibling();
        transform.localScale = Vector3.one;
        RectTransform rt = GetComponent<RectTransform>();
        rt.localPosition = Vector3.zero;
        // Anchors from (0,0) to (1,1) with a zero sizeDelta make the screen fill its new parent
        // exactly.
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.sizeDelta = Vector2.zero;
        
        InterfaceController.instance.OnShow(WindowType.Popup, gameObject);
    }

    private void OnDisable()
    {
        InterfaceController.instance.ForceSetActiveAlertPopupCamera(false);

        if (transform != null && transform.GetComponentInParent<Canvas>() != null)
        {
            transform.GetComponentInParent<Canvas>().enabled = false;
        }
        InterfaceController.instance.OnHide(WindowType.Popup, gameObject);
    }

    public void Show(TutorialSceneTypes type, Action callback = null)
    {
        gameObject.SetActive(true);
        
        _tutorialSceneType    = type;
        _showCallback    = callback;
        // Only the portal-only type offers the close button; every other type uses the second
        // click button.
        if (_tutorialSceneType == TutorialSceneTypes.ONLY_SHOW_PORTAL)
        {
            _closeButton.SetActive(true);
            _secondClickButton.SetActive(false);
        }
        else
        {
            _closeButton.SetActive(false);
            _secondClickButton.SetActive(true);
        }
        // The portal-only and give-part types skip the opening animation; give-part still plays
        // the award sound.
        if (type == TutorialSceneTypes.ONLY_SHOW_PORTAL)
        {
            Click();
        }
        else
        {
            SoundsController.instance.PlaySoundUI(AudioTypes.ROULETTE_AWARD);

            if (type == TutorialSceneTypes.GIVE_PART_PORTAL)
            {
                Click();
            }
            else
            {
                // Sprite 0 is for the second item man dialog type, sprite 1 for every other
                // animated type.
                icon.sprite = _modeStageSprite[type == TutorialSceneTypes.SECOND_ITEM_MAN_DIALOG ? 0 : 1];
                closing = true;
                animator.SetTrigger("open");
                StartCoroutine(ColorEnumerator(true));
                _firstContainer.SetActive(true);
                _secondContainer.SetActive(false);
            } 
        }
    }

    /// <summary>
    /// Fades the background alpha by Time.deltaTime per frame. Fading up stops once alpha passes
    /// 0.7, so it ends a frame's step past 0.7; fading down stops at or below zero.
    /// </summary>
    IEnumerator ColorEnumerator(bool up)
    {
        while (true)
        {
            Color c = bg.color;
            if (up)
            {
                if (bg.color.a > 0.7f)
                {
                    break;
                }
                c.a += Time.deltaTime;
            }
            else
            {
                if (bg.color.a <= 0)
                {
                    break;
                }
                c.a -= Time.deltaTime;
            }
            bg.color = c;
            yield return null;
        }
    }

    private IEnumerator CloseEnumerator()
    {
        yield return new WaitForSecondsRealtime(4f);
        CloseWindow();
    }

    public void ChangeClosing()
    {
        closing = false;
    }

    bool closing {
        get { return _closing; }
        set { _closing = value; }
        
    }
    private bool _closing;
    bool waitClose = true;
    
    public void Close()
    {
    }

    public void CloseWindow()
    {
        DOTween.Kill(_circleContainer);
    }

    public void Click()
    {
        // Alpha 0.9 is above 0.7, so a running fade-up coroutine stops on its next frame.
        bg.color = new Color(0, 0, 0, 0.9f);
        if (_tutorialSceneType == TutorialSceneTypes.SECOND_ITEM_MAN_DIALOG)
        {
            Singleton<LocationChoiseWindow>.Instance.Show();
        }
        else
        {
            _firstContainer.SetActive(false);
            _secondContainer.SetActive(true);
            // The circle is reset to no rotation, so the rocking or the part placement starts from
            // a known angle.
            _circleContainer.transform.localRotation = Quaternion.identity;
            ShowPartsPortal();
            if (_tutorialSceneType == TutorialSceneTypes.GIVE_PART_PORTAL)
            {
                StartCoroutine(StartSetPartsAnimation());
            }
            else
            {
                // Rocks the circle to 180 degrees and back, 10 seconds each way, for 999 loops.
                _circleContainer.DOLocalRotate(new Vector3(0, 0, 180), 10f, RotateMode.FastBeyond360).SetLoops(999, LoopType.Yoyo).SetEase(Ease.InOutCubic);
            } 
        }
    }
    
    public void SecondClick()
    {
        // Killing by the circle as target stops the rocking tween started in Click.
        DOTween.Kill(_circleContainer);
        DogBehaviour.instance.SetTutorialIgnore(false);
        TouchBehaviour.Instance.ShowCircle();
        TutorialSceneController.NPC_HIDE = true;
        Singleton<TutorialSceneController>.Instance.OnMapClick();
        _showCallback?.Invoke();
        gameObject.SetActive(false);
    }

    public void Hide()
    {
    }

    private void ShowPartsPortal()
    {
        _partsInBag = Singleton<PortalController>.Instance.GetPartsInBag(_tutorialSceneType == TutorialSceneTypes.GIVE_PART_PORTAL);
        // The loop runs over the level's parts, so _partsPortal must hold at least as many images.
        for (int i = 0; i < LevelController.currentLevelData.partsPrefabs.Count; i++)
        {
            _partsPortal[i].sprite = LevelController.currentLevelData.partsPrefabs[i].GetComponent<ItemBehaviour>().SpriteRenderer.sprite;
            string guid = LevelController.currentLevelData.partsPrefabs[i].ItemGUIDString;
            // A slot is white when its part is collected and not still in the bag, and gray
            // otherwise, so bag parts stay gray until animated in.
            if (Singleton<PortalController>.Instance.CheckCollectedPart(guid) && !_partsInBag.Contains(guid))
            {
                _partsPortal[i].color = Color.white;
            }
            else
            {
                _partsPortal[i].color = Color.gray;
            }
        }
    }

    private IEnumerator StartSetPartsAnimation()
    {
        yield return new WaitForSeconds(1f);
        Debug.Log(_partsInBag.Count);
        // Parts are taken from the front of the list, so _partsInBag is empty when the coroutine
        // ends.
        while (_partsInBag.Count > 0)
        {
            string part = _partsInBag[0];
            _partsInBag.RemoveAt(0);
            // The part's index in the level list picks both its sprite and the slot it flies to.
            int index = LevelController.currentLevelData.partsPrefabs.FindIndex(behaviour => behaviour.ItemGUIDString.Equals(part));
                var icon =
                    new GameObject(
                            part, typeof(RectTransform), typeof(Image))
                        .GetComponent<Image>();
                icon.transform.SetParent(_circleContainer.transform);
                icon.sprite = LevelController.currentLevelData.partsPrefabs[index].SpriteRenderer.sprite;
                icon.GetComponent<RectTransform>().sizeDelta = new Vector2(70, 64);
                icon.transform.localPosition = Vector3.zero;
                icon.transform.localScale = Vector3.one;
                // Ten 0.1 s yoyo loops shake the icon for about one second, which matches the wait
                // below.
                icon.transform.DOLocalMove(new Vector3(0, 3f, 0), 0.1f).SetEase(Ease.Linear).SetLoops(10, LoopType.Yoyo);
                icon.transform.DOLocalRotate(new Vector3(0, 0, 5), 0.1f).SetEase(Ease.Linear).SetLoops(10, LoopType.Yoyo);
                yield return new WaitForSeconds(1f);
                // The move takes half a second, so the one-second wait lets it finish before the
                // next part starts.
                icon.transform.DOLocalMove(_partsPortal[index].transform.localPosition, .5f);
                icon.transform.DOLocalRotateQuaternion(_partsPortal[index].transform.rotation, .5f);
                yield return new WaitForSeconds(1f);
                
        }
    }
}
