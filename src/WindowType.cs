/// <summary>
/// Which popup layer a window opens on: InterfaceController turns that layer's camera on while any
/// window of the type is shown.
/// </summary>
public enum WindowType
{
    Popup,
    PopupAlert
}
