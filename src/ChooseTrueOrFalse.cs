/*
 * Runs a true-or-false listening quiz in which each question shows one image child and plays the
 * matching voice clip, and the player answers with the good or bad button. Start registers the
 * sounds and button handlers, then DoAsk slides the image in and opens clicks once the clip
 * starts. A correct answer grows the button and spawns a particle effect; when the effect
 * finishes, the image slides out and the next question is asked. A wrong answer shrinks the button
 * and goes through CheckEnd. Once toAsk questions have been answered, die is called.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;

public class ChooseTrueOrFalse : StarsMainGameScript<bool>
{
    public AudioClip[] _clips;
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;
    
    public ParticleSystemCleaner goodEffect;
    public float moveTime = 0.7f;
    public ObjectSequence image;

    public int toAsk = 6;
    /// <summary>
    /// The answer for each question, indexed like _clips and the image children, so it needs an
    /// entry for every clip.
    /// </summary>
    public bool[] trueOrFalse;

    /// <summary>
    /// Counts questions shown, not answers; DoAsk increments it before the answer, so with toAsk 6
    /// the game ends right after the sixth answer.
    /// </summary>
    [SerializeField]
    private int asked = 0;
    public GameObject goodButton;

    public GameObject badButton;
    public GameObject relistenButton;

    /// <summary>
    /// Stays false while the image moves in and after any answer, so each question takes at most
    /// one answer and relisten waits for the first playback.
    /// </summary>
    private bool canClick = false;
    private Randomizer rndCorrectAnswer;

    private int currentQuestionIndex;
    private Vector3 imageOriginalPosition;

    private SoundManager _sManager;
    // sounds arrays
    private List<SoundClip> _soundClips;
    private SoundClip _goodFXSoundclip;
    private SoundClip _badFXSoundclip;

    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        
        // prepare All sounds
        _soundClips = _sManager.addSounds(_clips, "VOICE");
        _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");
        
        imageOriginalPosition = image.transform.position;
        // The image starts below view at y -8, the same spot GoodEffectDone sends it to, and DoAsk
        // slides it back to imageOriginalPosition.
        image.transform.position =
            new Vector3(image.transform.position.x, -8, image.transform.position.z);
        
        MouseEventSystem goodButtonMouseEventSystem = goodButton.AddComponent<MouseEventSystem>();
        goodButtonMouseEventSystem.MouseEvent += DoGoodButton;
        
        MouseEventSystem badButtonMouseEventSystem = badButton.AddComponent<MouseEventSystem>();
        badButtonMouseEventSystem.MouseEvent += DoBadButton;
        
        MouseEventSystem relistenMouseEventSystem = relistenButton.AddComponent<MouseEventSystem>();
        relistenMouseEventSystem.MouseEvent += DoRelisten;

        // Built over _clips, so each index it returns picks the voice clip, the image child and
        // the trueOrFalse entry together.
        rndCorrectAnswer = new Randomizer(_clips, true);
        DoAsk();
    }

    private void DoAsk()
    {
        RegisterQuestion();
        asked++;
        currentQuestionIndex = rndCorrectAnswer.getRandom();
        image.setCurrentChildIndex(currentQuestionIndex);
        // show buttons
        goodButton.transform.DOScale(1f, moveTime).SetEase(Ease.Linear);
        // Both buttons return to scale 1 here, undoing the 1.5 growth or the 0.01 shrink left by
        // the last answer.
        badButton.transform.DOScale(1f, moveTime).SetEase(Ease.Linear);
        
        // The clip starts only when the move ends; StopAll first cuts any effect sound still
        // playing, and only then are clicks opened.
        image.transform.DOMove(imageOriginalPosition, moveTime).SetEase(Ease.Linear).OnComplete(
            () =>
            {
                _sManager.StopAll();
                _soundClips[currentQuestionIndex].Play();

                canClick = true;
            }
        );
    }

    private void DoRelisten(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            if (canClick)
            {
                // Replays only when the question clip isn't already playing, so repeated clicks
                // don't restart or layer it.
                if (!_sManager.IsPlaying(_soundClips[currentQuestionIndex]))
                {
                    _soundClips[currentQuestionIndex].Play();
                }
            }
        }
    }

    private void DoGoodButton(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            if (canClick)
            {
                canClick = false;
                // The good button is right when the answer is true; DoBadButton mirrors this with
                // the test inverted.
                if (trueOrFalse[currentQuestionIndex])
                {
                    Debug.Log("Good click!");
                    _goodFXSoundclip.Play();
                    RegisterAnswer(trueOrFalse[currentQuestionIndex], true);
                    target.transform.DOScale(1.5f, moveTime / 2).SetEase(Ease.Linear);
                    var fx = Instantiate(goodEffect, target.transform.position, Quaternion.identity);
                    // Set the event handler through code here
                    fx.ParticleSystemDone += GoodEffectDone;
                }
                else
                {
                    Debug.Log("Bad click!");
                    _badFXSoundclip.Play();
                    RegisterAnswer(!trueOrFalse[currentQuestionIndex], false);
                    // A wrong answer shrinks the pressed button nearly out of sight, and the next
                    // question follows at once without the image moving out.
                    target.transform.DOScale(0.01f, moveTime).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        CheckEnd();
                    });;
                }
            }
        }
    }

    private void DoBadButton(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            if (canClick)
            {
                canClick = false;
                if (!trueOrFalse[currentQuestionIndex])
                {
                    Debug.Log("Good click!");
                    _goodFXSoundclip.Play();
                    RegisterAnswer(trueOrFalse[currentQuestionIndex], true);
                    target.transform.DOScale(1.5f, moveTime / 2).SetEase(Ease.Linear);
                    var fx = Instantiate(goodEffect, target.transform.position, Quaternion.identity);
                    // Set the event handler through code here
                    fx.ParticleSystemDone += GoodEffectDone;
                }
                else
                {
                    Debug.Log("Bad click!");
                    _badFXSoundclip.Play();
                    RegisterAnswer(!trueOrFalse[currentQuestionIndex], false);
                    target.transform.DOScale(0.01f, moveTime).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        CheckEnd();
                    });
                }
            }
        }
    }

    private void CheckEnd()
    {
        // Reached after a wrong answer; asked already equals toAsk when the last question has just
        // been answered.
        if (asked >= toAsk)
        {
            Debug.Log("END GAME GOOD!");
            die(); // container will call restart
        }
        else
        {
            DoAsk();
        }
    }

    /// <summary>
    /// Runs when the particle effect of a correct answer finishes, so the next step waits for the
    /// effect.
    /// </summary>
    void GoodEffectDone(ParticleSystemEvent target)
    {
        if (asked >= toAsk)
        {
            Debug.Log("END GAME GOOD!");
            die(); // container will call restart
        }
        else
        {
            // tns out image
            image.transform.DOMove(
                    new Vector3(image.transform.position.x, -8, image.transform.position.z),
                    moveTime)
                .SetEase(Ease.Linear).OnComplete(DoAsk);
        }
    }
}
