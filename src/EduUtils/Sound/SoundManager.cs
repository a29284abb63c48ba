using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// Scene-wide sound player (a singleton): owns a "SoundManager" GameObject with one AudioSource
    /// per added clip. reset() drops it for a new scene.
    /// </summary>
    public class SoundManager
    {
        private static SoundManager instance;

        private readonly GameObject holder;
        private readonly SoundWatcher watcher;
        private readonly List<SoundClip> clips = new List<SoundClip>();

        private SoundManager()
        {
            holder = new GameObject("SoundManager");
            watcher = holder.AddComponent<SoundWatcher>();
        }

        /// <summary>The manager, made on first use (or again once its object was destroyed).</summary>
        public static SoundManager getInstance()
        {
            if (instance == null || instance.holder == null)
                instance = new SoundManager();
            return instance;
        }

        /// <summary>Drops the current manager and destroys its GameObject, with its sounds.</summary>
        public static void reset()
        {
            if (instance == null)
                return;

            foreach (SoundClip clip in instance.clips)
                clip.Silence();
            if (instance.holder != null)
                Object.Destroy(instance.holder);
            instance = null;
        }

        /// <summary>Adds each clip to the group; the list is in the order of clips.</summary>
        public List<SoundClip> addSounds(AudioClip[] clips, string group)
        {
            List<SoundClip> added = new List<SoundClip>();
            if (clips != null)
            {
                foreach (AudioClip clip in clips)
                    added.Add(addSound(clip, group));
            }
            return added;
        }

        /// <summary>Adds one clip to the group, with its own AudioSource.</summary>
        public SoundClip addSound(AudioClip clip, string group)
        {
            AudioSource source = holder.AddComponent<AudioSource>();
            source.clip = clip;
            SoundClip soundClip = new SoundClip(source, watcher);
            clips.Add(soundClip);
            return soundClip;
        }

        /// <summary>True while the clip is playing.</summary>
        public bool IsPlaying(SoundClip clip)
        {
            return clip != null && clip.IsPlaying;
        }

        /// <summary>Stops every clip; none of the stopped playings reports SoundComplete.</summary>
        public void StopAll()
        {
            foreach (SoundClip clip in clips)
                clip.Stop();
        }
    }
}
