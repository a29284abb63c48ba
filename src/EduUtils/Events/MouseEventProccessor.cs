namespace EduUtils.Events
{
    /// <summary>
    /// Global mouse settings: pointer enter/exit (OVER/EXIT) events are only raised while
    /// captureMouseMouveEvents is on.
    /// </summary>
    public class MouseEventProccessor
    {
        private static MouseEventProccessor instance;

        /// <summary>The single processor.</summary>
        public static MouseEventProccessor Instance
        {
            get
            {
                if (instance == null)
                    instance = new MouseEventProccessor();
                return instance;
            }
        }

        /// <summary>When true, OVER and EXIT events are raised; off by default.</summary>
        public bool captureMouseMouveEvents = false;
    }
}
