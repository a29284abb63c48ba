using EduUtils.Events;
using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Waits for the ParticleSystem on this object to finish, then raises ParticleSystemDone once
    /// and destroys the object.
    /// </summary>
    public class ParticleSystemCleaner : ParticleSystemEvent
    {
        private bool done;

        private void Update()
        {
            if (done)
                return;

            ParticleSystem particles = GetComponent<ParticleSystem>();
            if (particles != null && particles.IsAlive())
                return;

            done = true;
            RaiseParticleSystemDone();
            Destroy(gameObject);
        }
    }
}
