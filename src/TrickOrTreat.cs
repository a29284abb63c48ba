/*
 * Runs a listen-and-pick quiz. A random answer from the answer sequence is chosen, its picture is
 * hidden, and the sequence scales up from almost zero. After the scale-up, the answer's voice clip
 * plays and clicks are accepted. A clicked image counts as correct when its name appears in the
 * current answer child's name. A correct click reveals the answer picture and spawns a particle
 * effect. When the effect finishes, the answer shrinks away, the round counter rises, and then
 * either the next question starts or die() ends the game. A wrong click hides that image and the
 * player can try again.
 */
using DG.Tweening;
using EduUtils;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TrickOrTreat : StarsMainGameScript<string>
{
    public int toAsk = 6;
    public AudioClip[] _clips;
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;
    [SerializeField]
    int asked = 0;

    public ParticleSystemCleaner goodEffect;

    public ObjectSequence answer;
    public GameObject[] images;

    public GameObject relistenButton;

    bool canClick = false;
    Randomizer rndAnswer;
    int currentAnswerIndex;
    List<GameObject> alreadyClicked;
    /// <summary>
    /// Starts at -1, which no draw matches, so the first question is unrestricted.
    /// </summary>
    int lastAnswerIndex = -1;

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

        relistenButton.AddComponent<MouseEventSystem>().MouseEvent += DoRelisten;
        foreach (GameObject image in images)
        {
            image.gameObject.AddComponent<MouseEventSystem>().MouseEvent += AnswerClicked;
        }

        rndAnswer = new Randomizer(answer.children);
        // Shrinks the answer almost to nothing at start so the first DoAsk can grow it into view.
        answer.transform.DOScale(0.01f, 0.01f).SetEase(Ease.Linear);
        DoAsk();
    }

    void DoAsk()
    {
        RegisterQuestion();
        alreadyClicked = new List<GameObject>();
        // Redraws until the index differs from the previous question's, so the same answer is
        // never asked twice in a row.
        do
        {
            currentAnswerIndex = rndAnswer.getRandom();
        }
        while (currentAnswerIndex == lastAnswerIndex);
        lastAnswerIndex = currentAnswerIndex;

        answer.setCurrentChildIndex(currentAnswerIndex);
        // The answer picture stays hidden while the player guesses and is switched on only after a
        // correct click.
        answer.CurrentChild.SetActive(false);
        foreach (GameObject image in images)
        {
            if (!image.activeSelf)
            {
                image.SetActive(true);
            }
        }

        // Voice and clicking wait until the one-second scale-up ends, so the player cannot answer
        // before hearing the question.
        answer.transform.DOScale(1, 1f).SetEase(Ease.Linear).OnComplete(() =>
        {
            _soundClips[currentAnswerIndex].Play();
            canClick = true;
        });
    }

    void AnswerClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && canClick && !alreadyClicked.Contains(target))
        {
            
            // Matching is by substring: an image named "cat" matches an answer child named
            // "catHat", so image names must appear inside their answer child's name.
            if (answer.CurrentChild.name.Contains(target.name))
            {
                canClick = false;
                Debug.Log("Good click!");
                _goodFXSoundclip.Play();
                RegisterAnswer(target.name, true);

                answer.CurrentChild.SetActive(true);
                // The round only continues when this effect reports it is done.
                Instantiate(goodEffect, target.transform.position, Quaternion.identity).ParticleSystemDone += ParticlesDone;
            }
            else
            {
                Debug.Log("Bad click!");
                _badFXSoundclip.Play();
                RegisterAnswer(target.name, false);
                // A hidden image cannot be clicked again, and it also sits in alreadyClicked until
                // DoAsk resets the list.
                target.gameObject.SetActive(false);
                alreadyClicked.Add(target);

            }
        }
    }
    void ParticlesDone(ParticleSystemEvent target)
    {
        // Shrinks the answer out of view before counting the round, so the next DoAsk starts from
        // a small scale again.
        answer.transform.DOScale(0.001f, 1f).SetEase(Ease.Linear).OnComplete(() =>
        {
            GoodEffectDone();
        });
    }

    void GoodEffectDone()
    {
        // Raised only for correct answers, so toAsk is the number of solved rounds.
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

    void DoRelisten(GameObject target, MouseEventType type)
    {
        // Replays the question only while answers are open and only if its clip is not already
        // playing, which avoids overlapping copies.
        if (type == MouseEventType.MouseDown && canClick && !_sManager.IsPlaying(_soundClips[currentAnswerIndex]))
        {
            _soundClips[currentAnswerIndex].Play();
        }
    }
}
