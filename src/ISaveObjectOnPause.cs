/// <summary>
/// An object whose state the autosave writes: the autosave calls NewSave.
/// </summary>
public interface ISaveObjectOnPause
{
    void NewSave();
}
