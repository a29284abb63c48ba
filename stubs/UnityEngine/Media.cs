// Stand-in for the Unity engine: sound, particles, sprites, resources and storage, only the members
// that the scripts call. Nothing is drawn or heard: a sound that starts is written to Host.Output
// (this host's speaker), and durations run in game time.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        private double startedAt = double.NegativeInfinity;

        public bool isPlaying => clip != null && Host.now + Host.Epsilon < startedAt + clip.length;

        public void Play()
        {
            startedAt = Host.now;
            Host.Log("♪ " + clip?.name);
        }

        public void Stop() => startedAt = double.NegativeInfinity;
    }

    /// Plays from the moment its object becomes active in the scene, for main.duration of game time.
    public sealed class ParticleSystem : Component
    {
        private float duration = 5f;
        private double startedAt = double.NegativeInfinity;

        public MainModule main => new MainModule(this);

        public bool IsAlive() => Host.now + Host.Epsilon < startedAt + duration;

        internal override void OnWake() => startedAt = Host.now;

        public struct MainModule
        {
            private readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) => this.system = system;

            public float duration
            {
                get => system.duration;
                set => system.duration = value;
            }
        }
    }

    public sealed class SpriteRenderer : Component
    {
        public string sortingLayerName = "Default";
        public Color color = Color.white;
        public Sprite sprite;

        public Bounds bounds => new Bounds(transform.position,
            sprite == null ? Vector3.zero : new Vector3(sprite.rect.width / Sprite.PixelsPerUnit, sprite.rect.height / Sprite.PixelsPerUnit, 0));
    }

    public sealed class Sprite : Object
    {
        internal const float PixelsPerUnit = 100f;
        public Rect rect { get; private set; }

        /// As in Unity, a rect that does not lie inside the texture makes no sprite.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            if (texture == null)
                throw new ArgumentNullException(nameof(texture));
            if (rect.x < 0 || rect.y < 0 || rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
            {
                Debug.LogError("Could not create sprite: the rect lies outside the texture " + texture.name);
                return null;
            }
            return new Sprite { rect = rect, name = texture.name };
        }
    }

    public sealed class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        /// Reads the size from a PNG file's header.
        internal static Texture2D FromPng(string path)
        {
            byte[] head = new byte[24];
            using (FileStream file = File.OpenRead(path))
                file.ReadExactly(head);
            int Read(int at) => (head[at] << 24) | (head[at + 1] << 16) | (head[at + 2] << 8) | head[at + 3];
            return new Texture2D { name = Path.GetFileNameWithoutExtension(path), width = Read(16), height = Read(20) };
        }
    }

    public sealed class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public static class Resources
    {
        /// Loads a file of the Resources folder shipped beside the program; null when it is absent.
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder)
                ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault()
                : null;
            if (file == null || typeof(T) != typeof(Texture2D) || !file.EndsWith(".png"))
                return null;
            return (T)(Object)Texture2D.FromPng(file);
        }
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "EduGames");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
