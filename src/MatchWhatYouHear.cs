/*
 * Runs a listening quiz in rounds: an image slides down, its voice clip plays, and the player
 * picks the matching picture from three answer sequences. Start registers sounds and click
 * handlers, saves the scene positions, and parks the image above (y 9) and the answers below (y
 * -8) before the first DoAsk. DoAsk picks the question and fills the answers, then slides
 * everything back and opens clicks only once the voice starts. A wrong pick hides that answer for
 * the round. A right pick spawns a particle effect whose completion either ends the game or slides
 * everything out and calls DoAsk again.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using System.Collections.Generic;
using UnityEngine;

public class MatchWhatYouHear : StarsMainGameScript<int>
{
    /// <summary>
    /// Voice clips by question index; _soundClips keeps this order, so clip q is the prompt for
    /// image child q.
    /// </summary>
    public AudioClip[] _clips;
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;

    public ParticleSystemCleaner goodEffect;

    public GameObject relistenButton;

    public ObjectSequence images;
    /// <summary>
    /// Each answer sequence holds three children per question: child 3*q is the correct picture and
    /// 3*q+1 and 3*q+2 are distractors.
    /// </summary>
    public ObjectSequence[] answers;

    public float moveTime = .7f;

    /// <summary>
    /// Set when the voice starts after the slide-in and cleared on a right pick; gates answer
    /// clicks and relisten.
    /// </summary>
    private bool canClick;

    private Randomizer rndImage;
    private int currentQuestionIndex;
    private int correctAnswerIndex;

    /// <summary>
    /// Answers already picked wrongly this round; DoAsk replaces the list each round.
    /// </summary>
    private List<ObjectSequence> alreadyClicked;

    /// <summary>
    /// Saved in Start, because the objects are then parked off screen and the tweens must bring
    /// them back here.
    /// </summary>
    private Vector3[] originalAnswerPositions;
    private Vector3 originalImagePosition;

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

        originalAnswerPositions = new Vector3[answers.Length];
        for (int i = 0; i < answers.Length; i++)
        {
            answers[i].gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += AnswerClicked;
            originalAnswerPositions[i] = answers[i].transform.position;
            answers[i].transform.position = new Vector3(answers[i].transform.position.x, -8, answers[i].transform.position.z);
        }

        originalImagePosition = images.transform.position;
        images.transform.position = new Vector3(images.transform.position.x, 9, images.transform.position.z);

        rndImage = new Randomizer(images.children, false);

        DoAsk();
    }

    private void DoAsk()
    {
        RegisterQuestion();

        alreadyClicked = new List<ObjectSequence>();
        currentQuestionIndex = rndImage.getRandom(false);
        images.setCurrentChildIndex(currentQuestionIndex);
        // Slot 0, 1 or 2 gets the right picture, since integer Random.Range excludes the upper
        // bound; the loop below also assumes three answers.
        correctAnswerIndex = Random.Range(0, 3);
        int _number;

        // Offset 0 is preseeded so distractors draw only 1 or 2, each once. Example: question 2
        // with correctAnswerIndex 1 puts child 6 in slot 1 and children 7 and 8, in random order,
        // in slots 0 and 2.
        List<int> usedIndex = new List<int>();
        usedIndex.Add(0);
        for (int i = 0; i < 3; i++)
        {
            // Brings back answers hidden by clicks in the previous round.
            if (!answers[i].gameObject.activeSelf)
                answers[i].gameObject.SetActive(true);

            if (i == correctAnswerIndex)
            {
                answers[i].setCurrentChildIndex(3 * currentQuestionIndex);
            }
            else
            {
                do
                {
                    _number = Random.Range(1, 3);
                } while (usedIndex.Contains(_number));
                usedIndex.Add(_number);
                answers[i].setCurrentChildIndex(3 * currentQuestionIndex + _number);
            }

            answers[i].transform.DOMove(originalAnswerPositions[i], moveTime).SetEase(Ease.Linear); // moving answers on
        }

        images.transform.DOMove(originalImagePosition, moveTime).SetEase(Ease.Linear).OnComplete(() =>
        {
            _soundClips[currentQuestionIndex].Play();

            canClick = true;
        }); // moving image and playing voice
    }

    private void AnswerClicked(ObjectSequence target, MouseEventType type)
    {
        // Ignores presses other than mouse-up, clicks before the voice starts or after a right
        // answer, and answers already picked wrongly.
        if (type != MouseEventType.MOUSE_UP || !canClick || alreadyClicked.Contains(target))
            return;

        int clickedIndex = System.Array.IndexOf(answers, target);

        if (clickedIndex == correctAnswerIndex)
        {
            // Locks clicks so the effect and transition run only once.
            canClick = false;
            Debug.Log("Good click!");
            _goodFXSoundclip.Play();
            RegisterAnswer(clickedIndex, true);

            // disabled buttons
            foreach (ObjectSequence n in answers)
            {
                if (n != target)
                {
                    n.gameObject.SetActive(false);
                }
            }

            // The round moves on only when the spawned effect raises ParticleSystemDone.
            Instantiate(goodEffect, target.transform.position, Quaternion.identity).ParticleSystemDone += GoodEffectDone;

            return;
        }

        Debug.Log("Bad click!");
        _badFXSoundclip.Play();
        RegisterAnswer(clickedIndex, false);

        // Clicks stay enabled, so the player can keep trying the remaining answers.
        target.gameObject.SetActive(false);
        alreadyClicked.Add(target);
    }

    private void GoodEffectDone(ParticleSystemEvent target)
    {
        // The game ends once the image randomizer reports no numbers left; otherwise everything
        // slides off screen first.
        if (!rndImage.randomRule.hasNumbersLeft())
        {
            Debug.Log("END GAME GOOD!");

            die();

            return;
        }

        for (int i = 0; i < answers.Length; i++)
        {
            answers[i].transform.DOMove(new Vector3(answers[i].transform.position.x, -8, answers[i].transform.position.z), moveTime); // moving answers off
        }

        // DoAsk is chained to the image tween, so the next question starts only once the image is
        // off screen.
        images.transform.DOMove(new Vector3(images.transform.position.x, 9, images.transform.position.z), moveTime).SetEase(Ease.Linear).OnComplete(DoAsk); // moving image off
    }

    private void DoRelisten(GameObject target, MouseEventType type)
    {
        // Replays only during an open round and never over the clip while it is still playing.
        if (type != MouseEventType.MOUSE_UP || !canClick || _sManager.IsPlaying(_soundClips[currentQuestionIndex]))
            return;

        _soundClips[currentQuestionIndex].Play();
    }
}
