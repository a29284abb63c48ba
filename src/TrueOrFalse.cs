/*
 * Runs a true-or-false listening quiz: each round shows a frame and a person, plays a voice clip,
 * and the player judges it with the good or bad button. A randomizer over the clips picks the
 * question index, which selects both the voice clip and the correctAnswers entry holding the
 * person picture and the expected verdict. DoAsk grows the frame over half a second, and
 * StartRound, invoked just after, plays the clip and opens clicks. A right verdict enlarges the
 * pressed button and waits for the particle effect before GoodEffectDone resets it and shrinks the
 * frame into the next DoAsk. A wrong verdict shrinks the frame and goes to CheckEnd; both paths
 * end the game once asked reaches toAsk.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using System.Collections.Generic;
using UnityEngine;

public class TrueOrFalse : StarsMainGameScript<bool>
{
    public AudioClip[] _clips;
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;

    public ParticleSystemCleaner goodEffect;

    public ObjectSequence cadre;
    /// <summary>
    /// Shows the child chosen by correctAnswers[q].personIndex for the current question.
    /// </summary>
    public ObjectSequence persons;

    public int toAsk = 6;
    /// <summary>
    /// DoAsk increments before each question, so the first question makes it 1.
    /// </summary>
    [SerializeField] private int asked = 0;

    [System.Serializable]
    public struct CorrectAnswers
    {
        public int personIndex;
        public bool trueOrFalse;
    }
    /// <summary>
    /// Indexed by the same question index as _clips, so it needs one entry per clip.
    /// </summary>
    public CorrectAnswers[] correctAnswers;

    public GameObject goodButton;
    public GameObject badButton;
    public GameObject relistenButton;

    private bool canClick;

    private Randomizer rndCadre;
    /// <summary>
    /// Draws over _clips, so its values index both _soundClips and correctAnswers.
    /// </summary>
    private Randomizer rndCorrectAnswer;
    private int currentQuestionIndex;

    private SoundManager _sManager;
    private List<SoundClip> _soundClips;
    private SoundClip _goodFXSoundclip;
    private SoundClip _badFXSoundclip;

    private void Start()
    {

        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        _soundClips = _sManager.addSounds(_clips, "VOICE");
        _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");

        goodButton.AddComponent<MouseEventSystem>().MouseEvent += DoGoodButton;
        badButton.AddComponent<MouseEventSystem>().MouseEvent += DoBadButton;
        relistenButton.AddComponent<MouseEventSystem>().MouseEvent += DoRelisten;

        rndCadre = new Randomizer(cadre.children, true);
        rndCorrectAnswer = new Randomizer(_clips, true);

        // Starts the frame nearly invisible so the first DoAsk can grow it into view.
        cadre.transform.DOScale(.01f, .01f).SetEase(Ease.Linear);

        DoAsk();
    }

    private void DoAsk()
    {
        // Counted when a question is asked, not when it is answered. With toAsk 6, the game ends
        // after the answer to the sixth question (asked reaching 6).
        asked++;

        RegisterQuestion();

        currentQuestionIndex = rndCorrectAnswer.getRandom(false);

        persons.setCurrentChildIndex(correctAnswers[currentQuestionIndex].personIndex);
        cadre.setCurrentChildIndex(rndCadre.getRandom(false));

        cadre.transform.DOScale(1, .5f).SetEase(Ease.Linear);

        // 0.51 s is just past the 0.5 s grow tween, so the clip plays once the frame is fully
        // shown; Invoke finds the method by its name string, so renaming StartRound breaks this
        // call.
        Invoke("StartRound", .51f);
    }

    private void StartRound()
    {
        _soundClips[currentQuestionIndex].Play();

        canClick = true;
    }

    private void DoRelisten(GameObject target, MouseEventType type)
    {
        if (type != MouseEventType.MOUSE_UP || !canClick || _sManager.IsPlaying(_soundClips[currentQuestionIndex]))
            return;

        _soundClips[currentQuestionIndex].Play();
    }

    private void DoGoodButton(GameObject target, MouseEventType type)
    {
        if (type != MouseEventType.MOUSE_UP || !canClick)
            return;

        // Cleared before either outcome so a single press decides the round; StartRound reopens
        // it.
        canClick = false;
        if (correctAnswers[currentQuestionIndex].trueOrFalse)
        {
            Debug.Log("Good click!");
            _goodFXSoundclip.Play();
            // The first argument is always the player's choice: here the expected verdict is true,
            // and on the wrong path negating a false verdict also gives true.
            RegisterAnswer(correctAnswers[currentQuestionIndex].trueOrFalse, true);

            // The enlarged button is scaled back to 1 in GoodEffectDone.
            target.transform.DOScale(1.5f, .3f).SetEase(Ease.Linear);
            Instantiate(goodEffect, target.transform.position, Quaternion.identity).ParticleSystemDone += GoodEffectDone;
            return;
        }

        Debug.Log("Bad click!");
        _badFXSoundclip.Play();
        RegisterAnswer(!correctAnswers[currentQuestionIndex].trueOrFalse, false);

        // A wrong verdict gets no second try: the frame shrinks and CheckEnd, after the same 0.5
        // s, starts the next question or ends the game.
        cadre.transform.DOScale(.001f, .5f).SetEase(Ease.Linear);

        Invoke("CheckEnd", .5f);
    }

    private void DoBadButton(GameObject target, MouseEventType type)
    {
        if (type != MouseEventType.MOUSE_UP || !canClick)
            return;

        canClick = false;
        if (!correctAnswers[currentQuestionIndex].trueOrFalse)
        {
            Debug.Log("Good click!");
            _goodFXSoundclip.Play();
            // The expected verdict is false on this path, so passing it records the player's false
            // press.
            RegisterAnswer(correctAnswers[currentQuestionIndex].trueOrFalse, true);

            target.transform.DOScale(1.5f, .3f).SetEase(Ease.Linear);
            Instantiate(goodEffect, target.transform.position, Quaternion.identity).ParticleSystemDone += GoodEffectDone;
            return;
        }

        Debug.Log("Bad click!");
        _badFXSoundclip.Play();
        RegisterAnswer(!correctAnswers[currentQuestionIndex].trueOrFalse, false);

        cadre.transform.DOScale(.001f, .5f).SetEase(Ease.Linear);

        Invoke("CheckEnd", .5f);
    }

    private void CheckEnd()

    {
        // asked already counts the current question, so this ends the game right after the
        // toAsk-th answer.
        if (asked >= toAsk)
        {
            canClick = false;
            Debug.Log("END GAME GOOD!");
            die();
            return;
        }

        DoAsk();
    }

    private void GoodEffectDone(ParticleSystemEvent target)
    {
        if (asked >= toAsk)
        {
            Debug.Log("END GAME GOOD!");
            die();

            return;
        }

        // Only the pressed button was enlarged; checking the x scale restores whichever one it
        // was.
        if (goodButton.transform.localScale.x != 1)
        {
            goodButton.transform.DOScale(1f, .5f).SetEase(Ease.Linear);
        }
        if (badButton.transform.localScale.x != 1)
        {
            badButton.transform.DOScale(1f, .5f).SetEase(Ease.Linear);
        }

        // DoAsk is chained to the shrink, so the next frame is picked only after the old one has
        // vanished.
        cadre.transform.DOScale(.001f, .5f).SetEase(Ease.Linear).OnComplete(DoAsk);
    }
}
