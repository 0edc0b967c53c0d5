using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows what the player just got (icon and count) for showTime seconds of real time.
/// </summary>
public class RollAwardScreen : MonoBehaviour
{
    public Image icon;
    public Text countText;
    public Animation animation;
    public float showTime = 2f;

    private float hideAt;

    public void Show(Sprite sprite, int count)
    {
        gameObject.SetActive(true);
        icon.sprite = sprite;
        countText.text = count > 1 ? "x" + count : string.Empty;
        animation.Play("Show");
        hideAt = Time.unscaledTime + showTime;
    }

    private void Update()
    {
        if (Time.unscaledTime >= hideAt)
        {
            gameObject.SetActive(false);
        }
    }
}
