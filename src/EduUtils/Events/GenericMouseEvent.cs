/*
 * Relays Unity's mouse messages on this object to the one MouseEvent, passing a Target that each
 * subclass supplies. Press, release and click always raise; enter and exit raise only while
 * MouseEventProccessor.Instance.captureMouseMouveEvents is on.
 */
using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Turns Unity's mouse messages on this object into one MouseEvent carrying a target of type T.
    /// </summary>
    public abstract class GenericMouseEvent<T> : MonoBehaviour
    {
        public delegate void MouseDelegate(T target, MouseEventType type);

        public event MouseDelegate MouseEvent;

        /// <summary>The object passed to the listeners.</summary>
        protected abstract T Target { get; }

        private void OnMouseDown()
        {
            Raise(MouseEventType.MOUSE_DOWN);
        }

        private void OnMouseUp()
        {
            Raise(MouseEventType.MOUSE_UP);
        }

        /// <summary>
        /// Unity calls this only when the release is over the same collider that was pressed, so
        /// CLICK needs both on this object.
        /// </summary>
        private void OnMouseUpAsButton()
        {
            Raise(MouseEventType.CLICK);
        }

        private void OnMouseEnter()
        {
            // The flag is read at each message, so turning it on affects the next enter or exit.
            if (MouseEventProccessor.Instance.captureMouseMouveEvents)
                Raise(MouseEventType.OVER);
        }

        private void OnMouseExit()
        {
            if (MouseEventProccessor.Instance.captureMouseMouveEvents)
                Raise(MouseEventType.EXIT);
        }

        private void Raise(MouseEventType type)
        {
            // Copying the event to a local keeps the null check and the call on the same listener
            // list; Target is read anew each time.
            MouseDelegate handler = MouseEvent;
            if (handler != null)
                handler(Target, type);
        }
    }
}
