/*
 * Shows an award popup with an icon and an optional count, then runs a timed tween sequence.
 * ShowAward keeps the callback, scales the icon in and spins two layers for three seconds. The end
 * of the spin calls HideAward, which scales the icon out and then HideWindow deactivates the
 * window and invokes the stored callback.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AwardMainMenuWindow : MonoBehaviour
{
    [SerializeField] private Image _iconAward;
    [SerializeField] private Text _countAward;
    [SerializeField] private RectTransform _sphereRectTransform;
    [SerializeField] private RectTransform _spotsRectTransform;

    private Action _callback;

    public void ShowAward(Sprite icon, int count, Action callback = null)
    {
        _callback = callback;
        SoundsController.instance.PlaySoundUI(AudioTypes.ROULETTE_AWARD);
        gameObject.SetActive(true);
        _iconAward.sprite = icon;
        // A zero count hides the label instead of showing "0".
        if (count == 0)
        {
            _countAward.gameObject.SetActive(false);
        }
        else
        {
            _countAward.gameObject.SetActive(true);
            _countAward.text = count.ToString();
        }

        _iconAward.transform.localScale = Vector3.zero;
        _iconAward.transform.DOScale(Vector3.one, .7f).SetDelay(.3f).SetEase(Ease.OutBounce);
        _sphereRectTransform.DOLocalRotate(new Vector3(0, 0, 720), 3f, RotateMode.FastBeyond360).SetEase(Ease.Linear);
        // Only this spin carries the completion hook; both spins last 3 seconds, so hiding starts
        // when both end.
        _spotsRectTransform.DOLocalRotate(new Vector3(0, 0, -720), 3f, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(HideAward);
    }

    private void HideAward()
    {
        _iconAward.transform.DOScale(Vector3.zero, .7f).SetEase(Ease.InBounce).OnComplete(HideWindow);
    }

    private void HideWindow()
    {
        gameObject.SetActive(false);
        _callback?.Invoke();
    }
}
