/*
 * Runs a true-or-false quiz. Each question slides a random picture up from below the screen and
 * plays its voice clip. The player then presses the good or bad button, and the pressed button is
 * correct when it agrees with trueOrFalse at the question's index. There is one answer per
 * question. A correct answer enlarges the pressed button and spawns a particle effect, and
 * GoodEffectDone moves on when the effect ends. A wrong answer slides the picture away, and
 * CheckEnd moves on. Both paths end the game with die() once toAsk questions have been asked.
 */
using DG.Tweening;
using EduUtils;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using System.Collections.Generic;
using UnityEngine;

public class TrueOrFalseAgain : StarsMainGameScript<bool>
{
    public float moveTime = 0.7f;
    public int toAsk = 6;
    public AudioClip[] _clips;
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;
    [SerializeField]
    int asked = 0;

    public ParticleSystemCleaner goodEffect;

    public ObjectSequence image;
    /// <summary>
    /// The expected answer for each question, read with the same index as _clips and the image's
    /// children.
    /// </summary>
    public bool[] trueOrFalse;

    public GameObject goodButton;
    public GameObject badButton;
    public GameObject relistenButton;

    bool canClick = false;
    Randomizer rndCorrectAnswer;
    int currentQuestionIndex;
    Vector3 imageOriginalPosition;

    SoundManager _sManager;
    List<SoundClip> _soundClips;
    SoundClip _goodFXSoundclip;
    SoundClip _badFXSoundclip;

    void Start()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        _soundClips = _sManager.addSounds(_clips, "VOICE");
        _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");

        imageOriginalPosition = image.transform.position;
        // Remembers where the picture belongs and parks it at y -10, so every DoAsk can slide it
        // in from below.
        image.transform.position = new Vector3(image.transform.position.x, -10, image.transform.position.z);
        goodButton.AddComponent<MouseEventSystem>().MouseEvent += DoGoodButton;
        badButton.AddComponent<MouseEventSystem>().MouseEvent += DoBadButton;
        relistenButton.AddComponent<MouseEventSystem>().MouseEvent += DoRelisten;

        // Question indices are drawn over _clips, and the same index then selects the image child
        // and the trueOrFalse entry.
        rndCorrectAnswer = new Randomizer(_clips);
        DoAsk();
    }

    void DoAsk()
    {
        // Counting at question start means a wrong answer also uses up one of the toAsk questions.
        asked++;
        RegisterQuestion();
        currentQuestionIndex = rndCorrectAnswer.getRandom();
        image.setCurrentChildIndex(currentQuestionIndex);

        // Undoes the 1.5 enlargement left on a correctly pressed button by the previous question.
        if (goodButton.transform.localScale.x != 1)
        {
            goodButton.transform.DOScale(1, 0.3f);
        }
        if (badButton.transform.localScale.x != 1)
        {
            badButton.transform.DOScale(1, 0.3f);
        }

        image.transform.DOMove(imageOriginalPosition, moveTime).SetEase(Ease.Linear).OnComplete(() =>
        {
            // Stops any sound still playing, such as the previous effect, before the new
            // question's clip plays.
            _sManager.StopAll();
            _soundClips[currentQuestionIndex].Play();
            canClick = true;
        });
    }

    void DoRelisten(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && canClick && !_sManager.IsPlaying(_soundClips[currentQuestionIndex]))
        {
            _soundClips[currentQuestionIndex].Play();
        }
    }

    void DoGoodButton(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && canClick)
        {
            // Clicks are disabled in both branches and only DoAsk turns them back on, so a wrong
            // answer gives no second try.
            canClick = false;
            if (trueOrFalse[currentQuestionIndex])
            {
                Debug.Log("Good click!");
                _goodFXSoundclip.Play();
                // The value recorded is the player's choice; pressing the good button always
                // records true.
                RegisterAnswer(trueOrFalse[currentQuestionIndex], true);
                target.transform.DOScale(1.5f, 0.3f).SetEase(Ease.Linear);
                Instantiate(goodEffect, target.transform.position, Quaternion.identity).ParticleSystemDone += GoodEffectDone;
                
            }
            else
            {
                Debug.Log("Bad click!");
                _badFXSoundclip.Play();
                // Still records the choice: with an expected false, pressing the good button
                // records !false, which is true.
                RegisterAnswer(!trueOrFalse[currentQuestionIndex], false);
                // The picture slides back down to y -10 and CheckEnd then decides between the next
                // question and the end.
                image.transform.DOMove(new Vector3(image.transform.position.x, -10, image.transform.position.z), moveTime).SetEase(Ease.Linear).OnComplete(CheckEnd);
            }
        }
    }
    void DoBadButton(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && canClick)
        {
            canClick = false;
            if (!trueOrFalse[currentQuestionIndex])
            {
                Debug.Log("Good click!");
                _goodFXSoundclip.Play();
                // An expected false is correct here, so this records false, the value the bad
                // button stands for.
                RegisterAnswer(trueOrFalse[currentQuestionIndex], true);
                target.transform.DOScale(1.5f, 0.3f).SetEase(Ease.Linear);
                Instantiate(goodEffect, target.transform.position, Quaternion.identity).ParticleSystemDone += GoodEffectDone;
            }
            else
            {
                Debug.Log("Bad click!");
                _badFXSoundclip.Play();
                // With an expected true, this records !true, which is false, the bad button's
                // value.
                RegisterAnswer(!trueOrFalse[currentQuestionIndex], false);
                image.transform.DOMove(new Vector3(image.transform.position.x, -10, image.transform.position.z), moveTime).SetEase(Ease.Linear).OnComplete(CheckEnd);
            }
        }
    }

    /// <summary>
    /// Runs after a wrong answer, when the picture is already off screen, so it asks again directly
    /// without moving anything.
    /// </summary>
    void CheckEnd()
    {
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

    void GoodEffectDone(ParticleSystemEvent target)
    {
        // asked is raised when a question is asked, so the game ends after toAsk questions.
        if (asked >= toAsk)
        {
            Debug.Log("END GAME GOOD!");
            die();
        }
        else
        {
            // After a correct answer the picture is still in place, so it slides down first and
            // DoAsk runs when the slide ends.
            image.transform.DOMove(new Vector3(image.transform.position.x, -10, image.transform.position.z), moveTime).SetEase(Ease.Linear).OnComplete(DoAsk);
        }
    }
}
