/*
 * Runs a picture-choice listening quiz: answers grow in from near-zero scale, a voice clip plays,
 * and the player taps the picture that matches it. One randomizer supplies the question index,
 * which picks both the voice clip and the correct picture child, and also the distractor children
 * for the other answers. A wrong tap hides that answer. A right tap plays an effect and grows the
 * answer, then timed Invoke calls shrink all answers and run CheckEnd, which counts the question
 * and either asks again or ends after toAsk questions.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using System.Collections.Generic;
using UnityEngine;

public class WhatAnnaWants : StarsMainGameScript<int>
{
    public AudioClip[] _clips;
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;

    public ParticleSystemCleaner goodEffect;

    public GameObject relistenButton;

    public ObjectSequence[] answers;

    public float growTime = .7f;
    public int toAsk = 6;
    /// <summary>
    /// Counts correctly answered questions; only CheckEnd raises it, and that is reached only after
    /// a right pick.
    /// </summary>
    [SerializeField] private int asked = 0;

    private bool canClick;

    private Randomizer rndImage;
    private int currentQuestionIndex;
    private int correctAnswerIndex;

    private List<ObjectSequence> alreadyClicked;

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

        relistenButton.AddComponent<MouseEventSystem>().MouseEvent += DoRelisten;

        foreach (ObjectSequence n in answers)
        {
            n.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += AnswerClicked;
            n.transform.DOScale(.01f, .01f).SetEase(Ease.Linear);
        }

        rndImage = new Randomizer(0, 13, true);

        DoAsk();
    }

    private void DoAsk()
    {
        RegisterQuestion();

        alreadyClicked = new List<ObjectSequence>();
        currentQuestionIndex = rndImage.getRandom(false);
        // Any slot can hold the right picture, since integer Random.Range excludes answers.Length.
        correctAnswerIndex = Random.Range(0, answers.Length);
        int _number;

        List<int> usedIndex = new List<int>();
        // The question index is preseeded so no distractor repeats the correct picture and no two
        // distractors match; distractors draw from the same randomizer as questions.
        usedIndex.Add(currentQuestionIndex);
        for (int i = 0; i < answers.Length; i++)
        {
            // Answers hidden by wrong taps come back, and the grow tween below restores the scale
            // shrunk in AnswerClicked.
            if (!answers[i].gameObject.activeSelf)
                answers[i].gameObject.SetActive(true);

            if (i == correctAnswerIndex)
            {
                answers[i].setCurrentChildIndex(currentQuestionIndex);
            }
            else
            {
                do
                {
                    _number = rndImage.getRandom(false);
                } while (usedIndex.Contains(_number));
                usedIndex.Add(_number);
                answers[i].setCurrentChildIndex(_number);
            }

            answers[i].transform.DOScale(1f, growTime).SetEase(Ease.Linear);
        }

        // The fixed 0.71 s is just past the default growTime of 0.7, so the clip starts once the
        // answers are full size.
        Invoke("StartRound", .71f);
    }

    private void StartRound()
    {
        _soundClips[currentQuestionIndex].Play();

        canClick = true;
    }

    private void AnswerClicked(ObjectSequence target, MouseEventType type)
    {
        // Ignores presses other than mouse-up, taps before the clip starts or after a right
        // answer, and answers already tapped wrongly.
        if (type != MouseEventType.MOUSE_UP || !canClick || alreadyClicked.Contains(target))
            return;

        int clickedIndex = System.Array.IndexOf(answers, target);

        if (clickedIndex == correctAnswerIndex)
        {
            canClick = false;
            Debug.Log("Good click!");
            _goodFXSoundclip.Play();
            RegisterAnswer(clickedIndex, true);

            Instantiate(goodEffect,target.transform.position, Quaternion.identity);
            target.transform.DOScale(1.2f, growTime).SetEase(Ease.Linear);

            // The effect's completion event is not used here; a timer of growTime plus one second
            // drives the next step.
            Invoke("GoodEffectDone", growTime + 1f);

            return;
        }

        Debug.Log("Bad click!");
        _badFXSoundclip.Play();
        RegisterAnswer(clickedIndex, false);

        // Shrinking before hiding means the answer starts small when reactivated and grows in with
        // the next DoAsk.
        target.transform.DOScale(.01f, .01f).SetEase(Ease.Linear);

        target.gameObject.SetActive(false);
        alreadyClicked.Add(target);
    }

    private void GoodEffectDone()
    {
        foreach(ObjectSequence n in answers)
        {
            n.transform.DOScale(.001f, growTime).SetEase(Ease.Linear);
        }

        // CheckEnd waits for the shrink tweens to finish.
        Invoke("CheckEnd", growTime);
    }

    private void CheckEnd()
    {
        asked++;

        // Example: with toAsk 6, the sixth correct answer raises asked to 6 and ends the game.
        if (asked >= toAsk)
        {
            Debug.Log("END GAME GOOD!");

            die();

            return;
        }

        DoAsk();
    }

    private void DoRelisten(GameObject target, MouseEventType type)
    {
        // Replays only during an open round and never over the clip while it is still playing.
        if (type != MouseEventType.MOUSE_UP || !canClick || _sManager.IsPlaying(_soundClips[currentQuestionIndex]))
            return;

        _soundClips[currentQuestionIndex].Play();
    }
}
