using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// One playing of a SoundClip. SoundComplete fires once if this playing ends by itself; not if
    /// it is stopped or the clip is played again first.
    /// </summary>
    public class AudibleSound
    {
        public delegate void AudibleSoundDelegate(AudibleSound sound);

        public event AudibleSoundDelegate SoundComplete;

        private readonly AudioSource source;
        private bool ended;
        private bool finishedByItself;

        internal AudibleSound(AudioSource source)
        {
            this.source = source;
        }

        /// <summary>Ends this playing without SoundComplete (stopped or superseded).</summary>
        internal void Cancel()
        {
            ended = true;
        }

        /// <summary>
        /// Ends this playing: cancelled while its source still plays, otherwise it had already
        /// ended by itself and will still report SoundComplete at the next check.
        /// </summary>
        internal void End()
        {
            if (source != null && source.isPlaying)
                ended = true;
            else
                finishedByItself = true;
        }

        /// <summary>
        /// Checks the source; returns true once this playing is over, raising SoundComplete if it
        /// ended by itself.
        /// </summary>
        internal bool Poll()
        {
            if (ended)
                return true;
            if (source == null)
            {
                ended = true;
                return true;
            }
            if (!finishedByItself && source.isPlaying)
                return false;

            ended = true;
            AudibleSoundDelegate handler = SoundComplete;
            if (handler != null)
                handler(this);
            return true;
        }
    }
}
