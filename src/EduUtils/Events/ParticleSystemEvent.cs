using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// A behaviour that reports, through ParticleSystemDone, when a particle system has finished.
    /// </summary>
    public abstract class ParticleSystemEvent : MonoBehaviour
    {
        public delegate void ParticlySystemDoneDelegate(ParticleSystemEvent target);

        public event ParticlySystemDoneDelegate ParticleSystemDone;

        /// <summary>Raises ParticleSystemDone with this behaviour as the target.</summary>
        protected void RaiseParticleSystemDone()
        {
            ParticlySystemDoneDelegate handler = ParticleSystemDone;
            if (handler != null)
                handler(this);
        }
    }
}
