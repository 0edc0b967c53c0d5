/// <summary>
/// A window the back button can close: UIEvents.OnWindowShow/OnWindowHide report it.
/// </summary>
public interface IWindow
{
    void Show();
    void Hide();
}
