using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// A game's scene, built in code with the engine's own calls as Unity loads a saved scene: the
    /// scene's objects first, a UGSInit, and the game component, which is added with its fields set
    /// once UGSInit reports that the services are ready. Games.cs and Games/*.cs hold each game's
    /// scene, as shared/scenes.md describes it.
    /// </summary>
    public sealed class Scene
    {
        public const float VoiceLength = 1f;

        /// Each game's scene builder, by the game's name.
        public static readonly IReadOnlyDictionary<string, Action<Scene>> Builders =
            typeof(Games).GetMethods(BindingFlags.Public | BindingFlags.Static)
                .OrderBy(m => m.Name)
                .ToDictionary(m => m.Name, m => (Action<Scene>)m.CreateDelegate(typeof(Action<Scene>)));

        private readonly UGSInit ugsInit;

        /// The game component, once added.
        public MonoBehaviour Game { get; private set; }

        /// The stars that die() handed on; null while the game runs.
        public int? Stars { get; private set; }

        private Scene()
        {
            ugsInit = new GameObject("UGSInit").AddComponent<UGSInit>();
        }

        /// Clears the engine and builds the named game's scene; frames are not run yet.
        public static Scene Load(string game)
        {
            Host.Reset();
            var scene = new Scene();
            Builders[game](scene);
            return scene;
        }

        /// Adds the game component when UGSInit reports true: on an inactive object, so that its
        /// fields, the common effects and set's, are in place before Awake, as Unity deserializes.
        public void Add<T>(Action<T> set) where T : MonoBehaviour
        {
            ugsInit.UGSInitComplete += ready =>
            {
                if (!ready)
                    return;
                var go = new GameObject(typeof(T).Name);
                go.SetActive(false);
                T game = go.AddComponent<T>();
                typeof(T).GetField("_goodFXClip").SetValue(game, Clip("good sound", 0.3f));
                typeof(T).GetField("_badFXClip").SetValue(game, Clip("bad sound", 0.3f));
                typeof(T).GetField("goodEffect").SetValue(game, Effect());
                set(game);
                typeof(T).GetEvent("GameEnded").AddEventHandler(game, new Action<int>(stars => Stars = stars));
                Game = game;
                go.SetActive(true);
            };
        }

        public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            go.transform.position = new Vector3(x, y, 0);
            return go;
        }

        /// A button of the app: it carries a ButtonClickAnim.
        public static GameObject Button(string name, Transform parent = null, float x = 0, float y = 0)
        {
            GameObject go = Obj(name, parent, x, y);
            go.AddComponent<ButtonClickAnim>();
            return go;
        }

        public static SpriteRenderer Renderer(string name, Transform parent = null) =>
            Obj(name, parent).AddComponent<SpriteRenderer>();

        /// An ObjectSequence whose children have the given names, each with a SpriteRenderer when
        /// sr is set, showing child start.
        public static ObjectSequence Seq(string name, IEnumerable<string> children, bool sr = false, uint start = 0,
            Transform parent = null, float x = 0, float y = 0)
        {
            GameObject go = Obj(name, parent, x, y);
            go.SetActive(false);
            foreach (string child in children)
            {
                GameObject c = Obj(child, go.transform, x, y);
                if (sr)
                    c.AddComponent<SpriteRenderer>();
            }
            var seq = go.AddComponent<ObjectSequence>();
            seq.currentChildIndex = start;
            go.SetActive(true);
            return seq;
        }

        public static AudioClip Clip(string name, float seconds = VoiceLength) =>
            AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

        public static AudioClip[] Clips(IEnumerable<string> names) => names.Select(n => Clip(n)).ToArray();

        /// The good-answer effect: a prefab, held out of the scene, that plays and cleans up itself.
        public static ParticleSystemCleaner Effect()
        {
            GameObject prefab = Host.Prefab("good effect");
            ParticleSystem particles = prefab.AddComponent<ParticleSystem>();
            var main = particles.main;
            main.duration = 0.5f;
            return prefab.AddComponent<ParticleSystemCleaner>();
        }

        /// The active objects that a player can click, by name.
        public static IEnumerable<GameObject> Clickable() =>
            Host.Objects.Where(go => go.activeInHierarchy &&
                (go.GetComponent<MouseEventSystem>() != null || go.GetComponent<SequenceMouseEvent>() != null));

        /// The object sequences on screen that are not clickable: the pictures and words.
        public static IEnumerable<GameObject> Pictures() =>
            Host.Objects.Where(go => go.GetComponent<ObjectSequence>()?.CurrentChild is GameObject child && Visible(child))
                .Except(Clickable());

        /// What a clickable object shows: an ObjectSequence its current child, unless that is hidden.
        public static string Shows(GameObject go)
        {
            GameObject child = go.GetComponent<ObjectSequence>()?.CurrentChild;
            return child == null ? go.name : go.name + ": " + (Visible(child) ? child.name : "(hidden)");
        }

        /// Active, not shrunk away and not faded out, nor any of its parents.
        public static bool Visible(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                if (t.localScale.x < 0.1f || t.GetComponent<SpriteRenderer>()?.color.a < 0.1f)
                    return false;
            return go.activeInHierarchy;
        }

        /// Clicks the active clickable object of that name; false when there is none.
        public static bool Click(string name)
        {
            GameObject target = Clickable().FirstOrDefault(go => go.name == name);
            if (target == null)
                return false;
            Host.Click(target);
            return true;
        }
    }
}
