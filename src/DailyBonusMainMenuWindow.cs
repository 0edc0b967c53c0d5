/*
 * Animates the daily bonus popup in and out and passes awards on to AwardMainMenuWindow. Show
 * fades in a background blocker and pops in the window, the close button and the boxes in a timed
 * order. Hide reverses this and, when it finishes, restores the blocker and deactivates
 * everything.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DailyBonusMainMenuWindow : MonoBehaviour
{

    [SerializeField]
    private Image _bgBlocker;

    [SerializeField]
    private GameObject _doubleBonusButton;

    [SerializeField]
    private GameObject[] _boxs;

    [SerializeField]
    private GameObject _closeButton;

    [SerializeField]
    private AwardMainMenuWindow _awardMainMenuWindow;

    private Color _blockerColor;

    public void Show()
    {
        // The editor color is saved so OnHideComplete can restore it after the fade from
        // transparent.
        _blockerColor = _bgBlocker.color;
        _bgBlocker.color = new Color(0, 0, 0, 0);
        _bgBlocker.gameObject.SetActive(true);

        transform.localScale = Vector3.zero;
        gameObject.SetActive(true);

        _bgBlocker.DOFade(0.9f, 0.1f);
        transform.DOScale(Vector3.one, 0.5f).SetDelay(0.1f).SetEase(Ease.OutBounce);

        _closeButton.transform.localScale = Vector3.zero;
        _closeButton.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
        _closeButton.transform.DOScale(Vector3.one, 0.3f).SetDelay(0.5f);
        _closeButton.transform.DORotate(Vector3.zero, 0.2f).SetDelay(0.7f);

        for (int i = 0; i < _boxs.Length; i++)
        {
            _boxs[i].transform.localScale = Vector3.zero;
            // Boxes pop in one after another: box i starts at 0.4 + 0.1·i seconds, so the third
            // box starts at 0.6 s.
            _boxs[i].transform.DOScale(Vector3.one, 0.5f).SetDelay(i * 0.1f + 0.4f).SetEase(Ease.OutBounce);
        }
    }

    public void Hide()
    {
        transform.localScale = Vector3.one;
        // Deactivation waits for the shrink to end, 0.7 s after Hide is called.
        transform.DOScale(Vector3.zero, 0.5f).SetDelay(0.2f).OnComplete(OnHideComplete);
        _closeButton.transform.DOScale(Vector3.zero, 0.3f).SetDelay(0.1f);
        _closeButton.transform.DORotate(new Vector3(0, 0, 180), 0.2f);
    }

    private void OnHideComplete()
    {
        _bgBlocker.color = _blockerColor;
        _bgBlocker.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    public void DoubleBonusButtonActive(bool status)
    {
        _doubleBonusButton.SetActive(status);
        if (status)
        {
            _doubleBonusButton.transform.localScale = Vector3.zero;
            // The button grows in only after a 3 s delay.
            _doubleBonusButton.transform.DOScale(Vector3.one, 0.5f).SetDelay(3);
        }
    }

    public void ShowAward(Sprite icon, int count)
    {
        _awardMainMenuWindow.ShowAward(icon, count,OnFinishShowAward);
    }

    private void OnFinishShowAward()
    {
        // While a double bonus is still possible, the window stays open so the player can use that
        // button.
        if(!DailyBonusMainMenu.Instance.CanGetDoubleBonus())
        {
            Hide();
        }
    }
}
