/*
 * Checks game rules on the simulated host: the Randomizer's pool, refill and repeat avoidance,
 * which child an ObjectSequence shows, when sounds report completion, the order of mouse events
 * and their dependence on the capture flag, and how stars are counted when a game ends. Seeding
 * UnityEngine.Random makes the draws repeatable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using Example;
using UnityEngine;
using Xunit;

public class RulesTests
{
    /// <summary>
    /// Draws n values one after another from the same Randomizer, so a draw can depend on the ones
    /// before it.
    /// </summary>
    private static int[] Draw(Randomizer r, int n, bool noRepeat = true) =>
        Enumerable.Range(0, n).Select(_ => r.getRandom(noRepeat)).ToArray();

    [Fact]
    public void RandomizerEmptiesItsPoolBeforeRepeating()
    {
        Host.Reset();
        UnityEngine.Random.InitState(3);
        // From a five-element array the draws are 0 to 4, each once, and the next five again cover
        // all of them, so the pool refills once it is empty.
        var refilling = new Randomizer(new int[5]);
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Draw(refilling, 5).OrderBy(n => n));
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Draw(refilling, 5).OrderBy(n => n));

        // The range 2 to 4 includes both ends; with false the pool is not refilled, so a fourth
        // draw throws until Reset fills it again.
        var dry = new Randomizer(2, 4, false);
        Assert.Equal(new[] { 2, 3, 4 }, Draw(dry, 3).OrderBy(n => n));
        Assert.False(dry.randomRule.hasNumbersLeft());
        Assert.Throws<InvalidOperationException>(() => dry.getRandom());
        dry.randomRule.Reset();
        Assert.Equal(new[] { 2, 3, 4 }, Draw(dry, 3).OrderBy(n => n));
    }

    [Fact]
    public void RandomizerAvoidsRepeatAcrossRefillUnlessAskedNotTo()
    {
        Host.Reset();
        // With the pool {0, 1} and refilling, draws 0, 1 could be followed after a refill by 1;
        // any seed where two neighbours among ten draws are equal counts as a repeat.
        bool Repeats(int seed, bool noRepeat)
        {
            UnityEngine.Random.InitState(seed);
            int[] draws = Draw(new Randomizer(0, 1, true), 10, noRepeat);
            return draws.Zip(draws.Skip(1)).Any(p => p.First == p.Second);
        }
        // With noRepeat, none of 200 seeds repeats, even across refills; without it, at least one
        // does.
        Assert.DoesNotContain(Enumerable.Range(0, 200), seed => Repeats(seed, true));
        Assert.Contains(Enumerable.Range(0, 200), seed => Repeats(seed, false));
    }

    [Fact]
    public void ObjectSequenceShowsExactlyTheCurrentChild()
    {
        Host.Reset();
        // Starting at index 2 shows only "c"; every later index change leaves exactly one child
        // active.
        ObjectSequence seq = Scene.Seq("s", new[] { "a", "b", "c" }, start: 2);
        string[] Shown() => seq.children.Where(c => c.activeSelf).Select(c => c.name).ToArray();
        Assert.Equal(new[] { "c" }, Shown());
        seq.setCurrentChildIndex(0);
        Assert.Equal(new[] { "a" }, Shown());
        // The index can be passed as an int or as a uint.
        seq.setCurrentChildIndex(1u);
        Assert.Equal(new[] { "b" }, Shown());
    }

    [Fact]
    public void SoundCompletesOncePerPlayThatEndsByItself()
    {
        Host.Reset();
        Host.Output = TextWriter.Null;
        SoundManager sounds = SoundManager.getInstance();
        // The clip lasts 0.5 s, so it is still playing at 0.25 s and has ended by 0.75 s.
        SoundClip clip = sounds.addSound(Scene.Clip("voice", 0.5f), "VOICE");
        int[] completed = new int[3];
        // Each Play gets its own handler, so each slot of completed counts one play.
        clip.Play().SoundComplete += _ => completed[0]++;
        Host.Run(0.25f);
        Assert.True(sounds.IsPlaying(clip));
        Host.Run(0.5f);
        Assert.False(sounds.IsPlaying(clip));
        clip.Play().SoundComplete += _ => completed[1]++;
        Host.Run(1);
        clip.Play().SoundComplete += _ => completed[2]++;
        Host.Run(0.1f);
        // The third play is stopped by StopAll after 0.1 s and never reports completion, so the
        // counts are 1, 1 and 0.
        sounds.StopAll();
        Host.Run(1);
        Assert.Equal(new[] { 1, 1, 0 }, completed);
    }

    [Fact]
    public void MouseEventsComeInOrderAndOverExitOnlyWhenCaptured()
    {
        Host.Reset();
        var go = new GameObject("m");
        var events = new List<MouseEventType>();
        go.AddComponent<MouseEventSystem>().MouseEvent += (target, type) => { Assert.Same(go, target); events.Add(type); };
        try
        {
            MouseEventProccessor.Instance.captureMouseMouveEvents = false;
            Host.Click(go);
            Host.PointerEnter(go);
            Host.PointerExit(go);
            // With capture off, a click gives down, up and click in that order, and entering and
            // leaving give nothing.
            Assert.Equal(new[] { MouseEventType.MOUSE_DOWN, MouseEventType.MOUSE_UP, MouseEventType.CLICK }, events);
            // MouseDown and MOUSE_DOWN_ON equal MOUSE_DOWN, and Click equals CLICK.
            Assert.Equal(new[] { MouseEventType.MOUSE_DOWN, MouseEventType.MOUSE_DOWN, MouseEventType.CLICK },
                new[] { MouseEventType.MouseDown, MouseEventType.MOUSE_DOWN_ON, MouseEventType.Click });
            events.Clear();
            MouseEventProccessor.Instance.captureMouseMouveEvents = true;
            Host.PointerEnter(go);
            Host.PointerExit(go);
            // With capture on, entering and leaving report OVER then EXIT.
            Assert.Equal(new[] { MouseEventType.OVER, MouseEventType.EXIT }, events);
        }
        finally
        {
            // The processor is one shared instance, so the flag is cleared whatever the outcome.
            MouseEventProccessor.Instance.captureMouseMouveEvents = false;
        }
    }

    [Fact]
    public void StarsCountQuestionsWhoseFirstAnswerWasRight()
    {
        Host.Reset();
        Host.Output = TextWriter.Null;
        var game = new GameObject("g").AddComponent<TrueOrFalseAgain>();
        var ended = new List<int>();
        game.GameEnded += ended.Add;
        game.RegisterQuestion();
        game.RegisterAnswer(true, true);
        game.RegisterQuestion();
        game.RegisterAnswer(false, false);
        game.RegisterAnswer(true, true);
        game.RegisterQuestion();
        // Only the first question's first answer was (true, true); the second began with (false,
        // false) and the third had none, so ending the game reports 1.
        game.die();
        Assert.Equal(new[] { 1 }, ended);
    }
}
