using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// Lives on the SoundManager's object and, each frame, checks the playing sounds so that those
    /// ending by themselves raise SoundComplete.
    /// </summary>
    internal class SoundWatcher : MonoBehaviour
    {
        private readonly List<AudibleSound> playing = new List<AudibleSound>();

        internal void Watch(AudibleSound sound)
        {
            playing.Add(sound);
        }

        private void Update()
        {
            foreach (AudibleSound sound in playing.ToArray())
            {
                if (sound.Poll())
                    playing.Remove(sound);
            }
        }
    }
}
