using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Mouse events of a GameObject; the target is the object itself.
    /// </summary>
    public class MouseEventSystem : GenericMouseEvent<GameObject>
    {
        protected override GameObject Target
        {
            get { return gameObject; }
        }
    }
}
