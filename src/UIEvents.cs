/*
 * Declares window events raised through InternalCall: a request to show a window by name, notices
 * that an IWindow was shown or hidden, and a parameterless pause request.
 */
using ExEvent;

public class UIEvents
{
    public sealed class ShowWindow : BaseEvent
    {
        /// <summary>
        /// The setter is private, so the name is fixed once the event is built.
        /// </summary>
        public string window { get; private set; }

        public ShowWindow(string window)
        {
            this.window = window;
        }

        public static void Call(string window)
        {
            InternalCall(new ShowWindow(window));
        }
    }


    public sealed class OnWindowShow : BaseEvent
    {
        /// <summary>
        /// Carries the window object itself, not its name as ShowWindow does.
        /// </summary>
        public IWindow type { get; private set; }

        public OnWindowShow(IWindow type)
        {
            this.type = type;
        }

        public static void Call(IWindow window)
        {
            InternalCall(new OnWindowShow(window));
        }
    }
    public sealed class OnWindowHide : BaseEvent
    {
        public IWindow type { get; private set; }

        public OnWindowHide(IWindow type)
        {
            this.type = type;
        }

        public static void Call(IWindow window)
        {
            InternalCall(new OnWindowHide(window));
        }
    }

    public sealed class ShowPause : BaseEvent
    {
        public static void Call()
        {
            InternalCall(new ShowPause());
        }
    }
}
