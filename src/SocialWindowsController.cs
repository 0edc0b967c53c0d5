/// <summary>
/// Whether a social window (a sign-in or sharing page) is open over the game; windows stay
/// open through the app pause it causes.
/// </summary>
public class SocialWindowsController
{
    public static SocialWindowsController instance = new SocialWindowsController();

    public static bool IS_FB_OPENED;

    public bool IS_SOCIAL_OPENED;
}
