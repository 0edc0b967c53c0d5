using UnityEngine;

/// <summary>
/// The pause menu's sign-out button: shown once the player is signed in, animated with the top
/// buttons ("In"/"Out").
/// </summary>
public class LogoutButton : MonoBehaviour
{
    public Animation animation;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void PlayButtonAnim(bool show)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        animation.Play(show ? "In" : "Out");
    }

    public void OnClick()
    {
        PausePanel.Instance.GoogleLogout();
        gameObject.SetActive(false);
    }
}
