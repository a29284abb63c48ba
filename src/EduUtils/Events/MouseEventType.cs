namespace EduUtils.Events
{
    /// <summary>
    /// Kinds of mouse event raised by GenericMouseEvent. MouseDown and MOUSE_DOWN_ON are other names
    /// for MOUSE_DOWN, and Click for CLICK.
    /// </summary>
    public enum MouseEventType
    {
        MOUSE_DOWN,
        MOUSE_UP,
        CLICK,
        OVER,
        EXIT,

        MouseDown = MOUSE_DOWN,
        MOUSE_DOWN_ON = MOUSE_DOWN,
        Click = CLICK
    }
}
