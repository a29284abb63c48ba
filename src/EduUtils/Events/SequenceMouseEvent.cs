using EduUtils.Visual;

namespace EduUtils.Events
{
    /// <summary>
    /// Mouse events of an ObjectSequence; the target is the ObjectSequence on this object.
    /// </summary>
    public class SequenceMouseEvent : GenericMouseEvent<ObjectSequence>
    {
        protected override ObjectSequence Target
        {
            get { return GetComponent<ObjectSequence>(); }
        }
    }
}
