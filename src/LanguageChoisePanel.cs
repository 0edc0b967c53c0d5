using UnityEngine;

/// <summary>
/// The pause menu's language list; the pause hides it when it closes or changes page.
/// </summary>
public class LanguageChoisePanel : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
