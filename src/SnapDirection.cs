/// <summary>
/// The scroll axis DragSnapperTwo snaps along.
/// </summary>
public enum SnapDirection
{
    Horizontal,
    Vertical
}
