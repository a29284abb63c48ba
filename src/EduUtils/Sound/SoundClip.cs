using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// An AudioClip registered with the SoundManager, played through its own AudioSource.
    /// </summary>
    public class SoundClip
    {
        private readonly AudioSource source;
        private readonly SoundWatcher watcher;
        private AudibleSound current;

        internal SoundClip(AudioSource source, SoundWatcher watcher)
        {
            this.source = source;
            this.watcher = watcher;
        }

        /// <summary>True while the clip's source is playing.</summary>
        internal bool IsPlaying
        {
            get { return source != null && source.isPlaying; }
        }

        /// <summary>Plays the clip from the start, superseding a playing still going on.</summary>
        public AudibleSound Play()
        {
            if (current != null)
                current.End();

            source.Play();
            current = new AudibleSound(source);
            watcher.Watch(current);
            return current;
        }

        /// <summary>Stops the clip; its playing does not report SoundComplete.</summary>
        internal void Stop()
        {
            if (current != null)
                current.End();
            current = null;
            if (source != null)
                source.Stop();
        }

        /// <summary>Cancels the current playing without touching the source.</summary>
        internal void Silence()
        {
            if (current != null)
                current.Cancel();
            current = null;
        }
    }
}
