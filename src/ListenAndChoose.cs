/*
 * Runs a listen-and-pick quiz: a voice clip is played and the player chooses among three answer
 * sequences, one of which is set to the correct child. Start stores each answer's position and
 * parks it below, at y -10. DoAsk fills the three slots and slides them back, and StartRound plays
 * the clip and opens clicks. A right click grows the answer, GoodEffectDone slides all answers
 * down, and CheckEnd counts the round and either calls die or asks again. Wrong answers are hidden
 * until the next DoAsk.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Interface;

public class ListenAndChoose : StarsMainGameScript<int>
{
     public AudioClip[] _clips;
     public AudioClip _goodFXClip, _badFXClip;
     public ParticleSystemCleaner goodEffect;

    public GameObject relistenButton;

    /// <summary>
    /// Only the first three entries are filled and shown by DoAsk.
    /// </summary>
    public ObjectSequence[] answers;
    
    public float moveTime = 0.7f;

    public int toAsk = 6;

    [SerializeField]
    private int asked = 0;


    private bool canClick = false;
    private Randomizer rndImage;
    private int currentQuestionIndex, correctAnswerIndex;
    private List<ObjectSequence> alreadyClicked;

    /// <summary>
    /// On-screen positions saved in Start; these are the targets for sliding answers back in.
    /// </summary>
    private Vector3[] answerOriginalPositions;

    private SoundManager _sManager;
    private List<SoundClip> _soundClips;
    private SoundClip _goodFXSoundclip, _badFXSoundclip;

    void Start()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        _soundClips = _sManager.addSounds(_clips, "VOICE");
        _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");
        relistenButton.AddComponent<MouseEventSystem>().MouseEvent += DoRelisten;

        answerOriginalPositions = new Vector3[answers.Length];

        for (int i = 0; i < answers.Length; i ++)
        {
            answerOriginalPositions[i] = answers[i].transform.position;
            answers[i].gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += AnswerClicked;
            answers[i].transform.position = new Vector3(answers[i].transform.position.x, -10f, answers[i].transform.position.z);
        }

        // Draws the question index, which selects both the clip and a block of three children in
        // each answer sequence.
        rndImage = new Randomizer(0, 9, true);
        DoAsk();
       
    }

    private void DoAsk()
    {
        RegisterQuestion();
        alreadyClicked = new List<ObjectSequence>();

        currentQuestionIndex = rndImage.getRandom();

        // Random.Range with ints excludes 3, so the right answer lands in slot 0, 1 or 2.
        correctAnswerIndex = Random.Range(0, 3);

        int rand;

        List<int> usedIndexes = new List<int>();

        // Offset 0 is reserved for the right child, so wrong slots draw only offsets 1 and 2, each
        // used once. E.g. for question 4 with correct slot 2, slot 2 shows child 12, and slots 0
        // and 1 get 13 and 14 in random order.
        usedIndexes.Add(0);

        for (int i = 0; i < 3; i++)
        {
            if (!answers[i].gameObject.activeSelf)
            {
                answers[i].gameObject.SetActive(true);
            }

            if (i == correctAnswerIndex)
            {
                answers[i].setCurrentChildIndex(3 * currentQuestionIndex);
            }
            else
            {
                do
                {
                    rand = Random.Range(1, 3);
                }
                while (usedIndexes.Contains(rand));

                usedIndexes.Add(rand);

                answers[i].setCurrentChildIndex(3 * currentQuestionIndex + rand);
            }

            // Resets the scale left by the last round's grow or shrink while the answers slide
            // back up.
            answers[i].transform.DOScale(1, 0.4f).SetEase(Ease.InOutQuad);
            answers[i].transform.DOMove(answerOriginalPositions[i], moveTime).SetEase(Ease.InOutQuad);
        }

        // The delay is fixed at 0.71 s and does not follow moveTime.
        Invoke("StartRound", 0.71f);
    }

    private void StartRound()
    {
        _soundClips[currentQuestionIndex].Play();

        canClick = true;
    }
    private void AnswerClicked(ObjectSequence target, MouseEventType type)
    {
        if(type == MouseEventType.MOUSE_DOWN && canClick && !alreadyClicked.Contains(target))
        {
            int index = System.Array.IndexOf(answers, target);

            if (index == correctAnswerIndex)
            {
                canClick = false;
                Debug.Log("Good click!");
                _goodFXSoundclip.Play();

                RegisterAnswer(index, true);
                Instantiate(goodEffect, target.transform.position, Quaternion.identity);
                target.transform.DOScale(1.2f, 0.7f).SetEase(Ease.InOutQuad);

                // Leaves 1.7 s for the grow tween and the effect before the answers slide away.
                Invoke("GoodEffectDone", 1.7f);
            }
            else
            {
                Debug.Log("Bad click!");
                _badFXSoundclip.Play();

                RegisterAnswer(index, false);
                target.transform.DOScale(0.01f, 0.01f).SetEase(Ease.InOutQuad);
                target.gameObject.SetActive(false);
                alreadyClicked.Add(target);

            }
        }
    }

    private void GoodEffectDone()
    {
        foreach (ObjectSequence os in answers)
        {
            os.transform.DOMove(new Vector3(os.transform.position.x, -10f, os.transform.position.z), moveTime).SetEase(Ease.InOutQuad);
        }

        // Counts the round only once the slide-down has had moveTime to finish.
        Invoke("CheckEnd", moveTime);
    }

    private void CheckEnd()
    {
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

    private void DoRelisten(GameObject target, MouseEventType type)
    {
        // Replays the clip only while clicks are open and only when it is not already playing.
        if (type == MouseEventType.MOUSE_DOWN && canClick && !_sManager.IsPlaying(_soundClips[currentQuestionIndex]))
        {
            _soundClips[currentQuestionIndex].Play();
        }
    }

}
