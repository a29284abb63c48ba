/*
 * Runs a true-or-false game: a sentence slides in, a voice clip reads it and the player presses
 * the good or the bad button. DoAsk raises asked, picks a sentence, slides it to its recorded
 * place and grows both buttons; when the bad button's grow ends, the clip plays and input opens. A
 * right press grows that button to full scale and waits for the particle effect's
 * ParticleSystemDone before sliding the sentence out and asking again. A wrong press slides the
 * sentence out, shrinks the button and calls CheckEnd. Both paths end the game once asked reaches
 * toAsk.
 */
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class RobertsTimetable : StarsMainGameScript<bool>
{
    public AudioClip[] _clips;

    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;

    public ParticleSystemCleaner goodEffect;

    /// <summary>
    /// Seconds used by every slide and scale tween in a round.
    /// </summary>
    public float moveTime = 0.7f;

    public int toAsk = 6;
    /// <summary>
    /// DoAsk increments before asking, so the first question has asked == 1.
    /// </summary>
    [SerializeField]
    private int asked = 0;

    public ObjectSequence sentence;

    /// <summary>
    /// Indexed like _clips and the sentence children: true means the good button is the right
    /// answer.
    /// </summary>
    public bool[] trueOrFalse;

    public GameObject goodButton;
    public GameObject badButton;
    public GameObject relistenButton;

    private bool canClick;

    private Randomizer rndCorrectAnswer;

    /// <summary>
    /// Used as the index into sentence, _soundClips and trueOrFalse alike.
    /// </summary>
    private int currentQuestionIndex;

    private Vector3 sentenceOriginalPosition;

    private SoundManager _sManager;
    private List<SoundClip> _soundClips;

    private SoundClip _goodFXSoundclip;
    private SoundClip _badFXSoundclip;

    void Start ()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();

        _soundClips = _sManager.addSounds(_clips, "VOICE");
        
        _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");

        goodButton.AddComponent<MouseEventSystem>().MouseEvent += DoGoodButton;
        badButton.AddComponent<MouseEventSystem>().MouseEvent += DoBadButton;

        relistenButton.AddComponent<MouseEventSystem>().MouseEvent += DoRelisten;

        // The randomizer is built over _clips, so the number of clips sets the range of question
        // indices.
        rndCorrectAnswer = new Randomizer(_clips, true);

        // The home position is recorded before the sentence is moved off to x = -17, where it
        // waits between rounds.
        sentenceOriginalPosition = sentence.transform.position;

        sentence.transform.position = new Vector3(-17, sentence.transform.position.y, sentence.transform.position.z);

        // Both buttons start near zero so that the first DoAsk grows them into view.
        goodButton.transform.DOScale(0.01f, 0.01f).SetEase(Ease.Linear);
        badButton.transform.DOScale(0.01f, 0.01f).SetEase(Ease.Linear);

        DoAsk();
    }

    private void DoAsk ()
    {
        asked ++;

        RegisterQuestion();

        currentQuestionIndex = rndCorrectAnswer.getRandom(false);
        
        sentence.setCurrentChildIndex(currentQuestionIndex);

        // The slide and both button grows share moveTime, so the bad button's completion marks the
        // end of all three.
        sentence.transform.DOMove(sentenceOriginalPosition, moveTime).SetEase(Ease.Linear);

        goodButton.transform.DOScale(0.74f, moveTime).SetEase(Ease.Linear);
        badButton.transform.DOScale(0.74f, moveTime).SetEase(Ease.Linear).OnComplete(delegate
        {
            // Stops any sound still playing before the question clip starts.
            _sManager.StopAll();
            _soundClips[currentQuestionIndex].Play();
            canClick = true;
        });
    }

    private void DoRelisten(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.Click && canClick && !_sManager.IsPlaying(_soundClips[currentQuestionIndex]))
        {
            _soundClips[currentQuestionIndex].Play();
        }
    }

    private void DoGoodButton (GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.Click && canClick)
        {
            // Any press locks input; only the completion callback in DoAsk opens it again.
            canClick = false;
            if (trueOrFalse[currentQuestionIndex])
            {
                Debug.Log("Good click!");
                _goodFXSoundclip.Play();

                // Both branches record true for this button: trueOrFalse itself in the right case
                // and its negation in the wrong case.
                RegisterAnswer(trueOrFalse[currentQuestionIndex], true);

                // The pressed button grows from 0.74 to 1 to mark the choice; the next DoAsk
                // scales it back to 0.74.
                target.transform.DOScale(1, moveTime).SetEase(Ease.Linear);

                // The round continues only when the effect raises ParticleSystemDone.
                Instantiate(goodEffect, target.transform.position, Quaternion.identity).ParticleSystemDone += GoodEffectDone;
            }
            else
            {
                _sManager.StopAll();

                Debug.Log("Bad click!");
                _badFXSoundclip.Play();

                RegisterAnswer(!trueOrFalse[currentQuestionIndex], false);

                // Slides the sentence back to the x = -17 waiting position set in Start.
                sentence.transform.DOMove(new Vector3(-17, sentence.transform.position.y, sentence.transform.position.z), moveTime).SetEase(Ease.Linear);

                // CheckEnd runs after the shrink, and DoAsk then grows the button back to 0.74.
                target.transform.DOScale(0.01f, moveTime).SetEase(Ease.Linear).OnComplete(delegate { CheckEnd() ; });
            }
        }
    }

    private void DoBadButton(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.Click && canClick)
        {
            canClick = false;
            if (!trueOrFalse[currentQuestionIndex])
            {
                Debug.Log("Good click!");
                _goodFXSoundclip.Play();

                // Both branches record false, the meaning of this button.
                RegisterAnswer(trueOrFalse[currentQuestionIndex], true);

                target.transform.DOScale(1, moveTime).SetEase(Ease.Linear);

                Instantiate(goodEffect, target.transform.position, Quaternion.identity).ParticleSystemDone += GoodEffectDone;
            }
            else
            {
                _sManager.StopAll();
                
                Debug.Log("Bad click!");
                _badFXSoundclip.Play();

                RegisterAnswer(!trueOrFalse[currentQuestionIndex], false);

                sentence.transform.DOMove(new Vector3(-17, sentence.transform.position.y, sentence.transform.position.z), moveTime).SetEase(Ease.Linear);

                target.transform.DOScale(0.01f, moveTime).SetEase(Ease.Linear).OnComplete(delegate { CheckEnd() ; });
            }
        }
    }

    private void CheckEnd ()
    {
        // Because asked was raised at ask time, asked >= toAsk here means toAsk questions have been
        // asked.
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
    /// On the last question the game ends without sliding the sentence out. Otherwise the sentence
    /// slides out and DoAsk runs as the tween's completion.
    /// </summary>
    private void GoodEffectDone(ParticleSystemEvent target)
    {
        if (asked >= toAsk)
        {
            Debug.Log("END GAME GOOD!");
            die();
        }
        else
        {
            
            sentence.transform.DOMove(new Vector3(-17, sentence.transform.position.y, sentence.transform.position.z), moveTime).SetEase(Ease.Linear).OnComplete(DoAsk);
        }
    }
}
