/*
 * Runs a quiz in which a sentence is shown with its picture and the player picks the answer slot
 * that completes it. Start registers the sounds, hooks a click handler onto every answer and
 * builds two randomizers over sentenceHelpers, then calls DoAsk. DoAsk picks a sentence different
 * from the previous one, puts the right answer in a random slot and fills the other slots with
 * answers from other helpers. A correct click locks input, slides the answer into the sentence and
 * plays the sentence's voice clip. When that clip ends, SoundComplete either ends the game after
 * toAsk rounds or calls DoAsk again.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class FinishTheSentencesAgain : StarsMainGameScript<int>
{
    /// <summary>
    /// Indexed like sentenceHelpers: after a correct answer, the clip at currentSentenceIndex is
    /// played.
    /// </summary>
    public AudioClip[] _clips;

    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;

    public ParticleSystemCleaner goodEffect;

    public SentenceHelper[] sentenceHelpers;

    /// <summary>
    /// Number of correct rounds that ends the game; asked counts them in SoundComplete.
    /// </summary>
    public int toAsk = 6;
    [SerializeField]
    private int asked;

    public ObjectSequence sentence;

    public ObjectSequence[] answers;
    public GameObject[] answerBackgrounds;

    public ObjectSequence image;
    public Transform answerPosition;

    private bool canClick;

    private Randomizer rndSentence;
    private Randomizer rndBadSentence;

    private int currentSentenceIndex;
    /// <summary>
    /// Starts at -1 so the first draw is never rejected as a repeat.
    /// </summary>
    private int lastSentenceIndex = -1;

    /// <summary>
    /// Slot in answers that holds the right answer this round.
    /// </summary>
    private int correctImageIndex;

    /// <summary>
    /// Answers clicked wrongly this round; DoAsk resets the list, and AnswerClicked ignores clicks
    /// on them until then.
    /// </summary>
    private List<ObjectSequence> alreadyClicked;

    /// <summary>
    /// Recorded in Start so that DoAsk can put back an answer that was moved by DOMove in an
    /// earlier round.
    /// </summary>
    private Vector3[] answerOriginalPositions;

    private SoundManager _sManager;
    private List<SoundClip> _soundClips;

    private SoundClip _goodFXSoundclip;
    private SoundClip _badFXSoundclip;

    private void Start ()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();

        _soundClips = _sManager.addSounds(_clips, "VOICE");

        _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");

        answerOriginalPositions = new Vector3[answers.Length];

        for (int i = 0; i < answers.Length; i++)
        {
            answers[i].gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += AnswerClicked;
            answerOriginalPositions[i] = answers[i].transform.position;
        }

        // Separate randomizers over the same helpers pick the sentence and the wrong answers.
        rndSentence = new Randomizer(sentenceHelpers, true);
        rndBadSentence = new Randomizer(sentenceHelpers, true);

        DoAsk();
    }

    private void DoAsk ()
    {
        RegisterQuestion();

        alreadyClicked = new List<ObjectSequence>();

        // Redraws until the index differs from last round's, so the same sentence is never asked
        // twice in a row.
        do
        {
            currentSentenceIndex = rndSentence.getRandom(false);
        } while (currentSentenceIndex == lastSentenceIndex);

        lastSentenceIndex = currentSentenceIndex;

        // Sentence children are chosen through the helper's sentenceIndex, but image children use
        // the helper index itself, so image children must be ordered like sentenceHelpers.
        sentence.setCurrentChildIndex(sentenceHelpers[currentSentenceIndex].sentenceIndex);
        image.setCurrentChildIndex(currentSentenceIndex);

        // A correct click hides children 0 and 1 of the sentence, so both are shown again here.
        if (!sentence.CurrentChild.transform.GetChild(0).gameObject.activeSelf)
        {
            sentence.CurrentChild.transform.GetChild(0).gameObject.SetActive(true);
        }
        sentence.CurrentChild.transform.GetChild(1).gameObject.SetActive(true);

        // Int Range excludes the max, so this gives 0 or 1: the right answer always sits in one of
        // the first two slots.
        correctImageIndex = UnityEngine.Random.Range(0, 2);

        int rnd;

        // Each slot and its background are made visible and returned to their recorded position,
        // which undoes the hiding and moving from the previous round.
        for (int i = 0; i < answers.Length; i++)
        {
            if (!answers[i].gameObject.activeSelf)
            {
                answers[i].gameObject.SetActive(true);
            }

            if (!answerBackgrounds[i].gameObject.activeSelf)
            {
                answerBackgrounds[i].gameObject.SetActive(true);
            }

            if (answers[i].transform.position != answerOriginalPositions[i])
            {
                answers[i].transform.position  = answerOriginalPositions[i];
            }

            if (i == correctImageIndex)
            {
                answers[i].setCurrentChildIndex(sentenceHelpers[currentSentenceIndex].answerIndex);
            }
            else
            {
                // Rejects distractors that share the current sentence index or answer index, so a
                // wrong slot never shows the right answer. sentenceHelpers needs at least one
                // entry that differs in both fields, or this loop never ends.
                do
                {
                    rnd = rndBadSentence.getRandom(false);
                } while (sentenceHelpers[rnd].sentenceIndex == sentenceHelpers[currentSentenceIndex].sentenceIndex || sentenceHelpers[rnd].answerIndex == sentenceHelpers[currentSentenceIndex].answerIndex);

                answers[i].setCurrentChildIndex(sentenceHelpers[rnd].answerIndex);
            }
            // An answer shown in a sentence earlier is offered again without its shown child.
            answers[i].CurrentChild.transform.GetChild(0).gameObject.SetActive(false);
        }
        
        
        // Input opens only after every slot has been set.
        canClick = true;
        
       
    }

    private void AnswerClicked(ObjectSequence target, MouseEventType type)
    {
        // Clicks are ignored while input is locked and on answers already rejected this round.
        if (type == MouseEventType.Click && canClick && !alreadyClicked.Contains(target))
        {
            int targetIndex = Array.IndexOf(answers, target);

            if (targetIndex == correctImageIndex)
            {
                // Locking input first blocks further clicks while the answer moves and the voice
                // clip plays.
                canClick = false;
                Debug.Log("Good click!");
                _goodFXSoundclip.Play();

                RegisterAnswer(targetIndex, true);

                // Hides the sentence's children 0 and 1 and shows the answer's child 0; DoAsk
                // reverses all three.
                sentence.CurrentChild.transform.GetChild(0).gameObject.SetActive(false);
                sentence.CurrentChild.transform.GetChild(1).gameObject.SetActive(false);
                target.CurrentChild.transform.GetChild(0).gameObject.SetActive(true);
                // Hides the other of slots 0 and 1. For example, targetIndex 1 hides answers[0].
                answers[ targetIndex == 0 ? 1 : 0].gameObject.SetActive(false);
                answerBackgrounds[targetIndex].gameObject.SetActive(false);
                answerBackgrounds[targetIndex == 0 ? 1 : 0].gameObject.SetActive(false);

                Instantiate(goodEffect, target.transform.position, Quaternion.identity);
                // SoundComplete is hooked only when the 0.7 s move finishes and the clip starts,
                // so the next round waits for the whole voice clip.
                target.transform.DOMove(sentenceHelpers[currentSentenceIndex].answerMovePos, 0.7f).SetEase(Ease.Linear).OnComplete(delegate
                {
                    _soundClips[currentSentenceIndex].Play().SoundComplete += SoundComplete;
                });
            }
            else
            {
                Debug.Log("Bad click!");
                _badFXSoundclip.Play();

                RegisterAnswer(targetIndex, false);
                // A wrong answer is hidden together with its background and added to
                // alreadyClicked. Input stays open.
                target.gameObject.SetActive(false);
                answerBackgrounds[targetIndex].gameObject.SetActive(false);
                alreadyClicked.Add(target);
            }
        }
    }

    private void SoundComplete (AudibleSound sound)
    {
        // Counts only correct rounds and is raised when the clip ends. With toAsk 6, the sixth
        // finished clip calls die.
        asked++;
        if (asked >= toAsk)
        {
            Debug.Log("END GAME GOOD!");
            die();
        }
        else
        {
            DoAsk();        
        }
    }

    /// <summary>
    /// Links a sentence child index and an answer child index with the world position the answer
    /// moves to when chosen correctly.
    /// </summary>
    [Serializable]
    public struct SentenceHelper
    {
        public int sentenceIndex;
        public int answerIndex;
        public Vector3 answerMovePos;
    }
}
