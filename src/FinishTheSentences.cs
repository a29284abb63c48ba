/*
 * Runs a finish-the-sentence quiz in which each round plays a sentence clip and shows picture
 * options, and the player taps the picture that completes it. Each ObjectSequence in images keeps
 * two children per sentence: the correct picture at 2k and the other at 2k+1. A wrong tap hides
 * that picture and the round goes on. A correct tap plays the answer clip for that sentence, and
 * when the clip ends, SoundComplete counts the round and either calls die or slides the images out
 * and calls DoAsk again.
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

public class FinishTheSentences : StarsMainGameScript<int>
{
    public AudioClip[] sentenceClips;
    public AudioClip[] answerClips;
    
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;
    
    public ParticleSystemCleaner goodEffect;
    public float moveTime = 0.7f;
    public int toAsk = 5;
    
    public ObjectSequence[] images;

    [SerializeField]
    private int asked = 0;
    [SerializeField]
    private int lastImageIndex = -1;
    
    private bool canClick = false;
    private Randomizer rndImage;

    private int currentImageIndex;
    private int correctImageIndex;


    /// <summary>
    /// Wrong pictures tapped this round, renewed in DoAsk, so the same picture can't be answered
    /// twice in one round.
    /// </summary>
    private List<ObjectSequence> alreadyClicked;
    private Vector3[] originalImagePositions;
    
    private SoundManager _sManager;
    // sounds arrays
    private List<SoundClip> sentenceSoundClips;
    private List<SoundClip> answerSoundClips;
    private SoundClip _goodFXSoundclip;
    private SoundClip _badFXSoundclip;

    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        
        // prepare All sounds
        sentenceSoundClips = _sManager.addSounds(sentenceClips, "VOICE");
        answerSoundClips = _sManager.addSounds(answerClips, "VOICE");
        _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");
        
        originalImagePositions = new Vector3[images.Length];
        
        // first hide the images
        for (int i = 0; i < images.Length; i++)
        {
            // SequenceMouseEvent hands ImageClicked the ObjectSequence itself, which is then
            // looked up by its index in images.
            SequenceMouseEvent imageMouseEventSystem = images[i].gameObject.AddComponent<SequenceMouseEvent>();
            imageMouseEventSystem.MouseEvent += ImageClicked;
            
            originalImagePositions[i] = images[i].transform.position;
            // Images start below view at y -10, the same place SoundComplete sends them between
            // rounds.
            images[i].transform.position =
                new Vector3(images[i].transform.position.x, -10, images[i].transform.position.z);
        }
        
        MouseEventSystem relistenMouseEventSystem = relistenButton.AddComponent<MouseEventSystem>();
        relistenMouseEventSystem.MouseEvent += DoRelisten;

        // The range counts sentence pairs: with 8 children per image it gets 0 and 3, and index k
        // later selects children 2k and 2k+1.
        rndImage = new Randomizer(0, images[0].children.Length/2-1, true);
        
        DoAsk();
    }

    public GameObject relistenButton;
    void DoAsk()
    {
        RegisterQuestion();
        alreadyClicked = new List<ObjectSequence>();

        do
        {
            currentImageIndex = rndImage.getRandom();
        }
        while (currentImageIndex == lastImageIndex);

        lastImageIndex = currentImageIndex;

        // The int overload excludes its upper bound, so the correct picture is always images[0] or
        // images[1].
        correctImageIndex = UnityEngine.Random.Range(0, 2);
        
        for (int i = 0; i < images.Length; i++)
        {
            // Reactivates a picture that a wrong tap hid in the previous round.
            if (!images[i].gameObject.activeSelf)
            {
                images[i].gameObject.SetActive(true);
            }

            if (i == correctImageIndex)
            {
                images[i].setCurrentChildIndex(2*currentImageIndex);
            }
            else
            {
                images[i].setCurrentChildIndex(2*currentImageIndex+1);
            }
            
            // Restores scale 1, undoing the 1.3 growth of a correct tap or the 0.01 shrink of a
            // wrong one.
            images[i].transform.DOScale(1f, 0.01f).SetEase(Ease.Linear);
            images[i].transform.DOMove(originalImagePositions[i], moveTime).SetEase(Ease.Linear);
        }
        
        // StartRound runs once the slide-in ends, so the sentence plays and clicks open only with
        // the pictures in place; Invoke finds it by name.
        Invoke("StartRound", moveTime);
    }

    void StartRound()
    {
        sentenceSoundClips[currentImageIndex].Play();

        canClick = true;
    }

    private void ImageClicked(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            if (canClick && !alreadyClicked.Contains(target))
            {
                // The position in images decides correctness, compared with correctImageIndex
                // chosen in DoAsk.
                int imageIndex = Array.IndexOf(images, target);
                if (imageIndex == correctImageIndex)
                {
                    // Clicks stay closed until the next StartRound, so no second answer fits in
                    // while the answer clip plays.
                    canClick = false;
                    Debug.Log("Good click!");
                    // StopAll cuts what still plays, such as the sentence, before the good effect.
                    _sManager.StopAll();
                    _goodFXSoundclip.Play();
                    RegisterAnswer(imageIndex, true);
                    // good click particle effect
                    Instantiate(goodEffect, target.transform.position, Quaternion.identity);
                    target.transform.DOScale(1.3f, 0.5f).SetEase(Ease.Linear);
                    // The next question waits for the answer clip to finish.
                    answerSoundClips[currentImageIndex].Play().SoundComplete += SoundComplete;
                }
                else
                {
                    Debug.Log("Bad click!");
                    _badFXSoundclip.Play();
                    RegisterAnswer(imageIndex, false);
                    // A wrong tap doesn't end the round: the picture is hidden and recorded, and
                    // the player can still choose another.
                    target.transform.DOScale(0.01f, 0.01f).SetEase(Ease.Linear);
                    target.gameObject.SetActive(false);
                    alreadyClicked.Add(target);
                }
            }
        }
    }

    private void SoundComplete(AudibleSound sound)
    {
        // Rounds are counted only here, after the answer clip ends, so with toAsk 5 the game ends
        // on the fifth correct answer.
        asked++;
        if (asked >= toAsk)
        {
            Debug.Log("END GAME GOOD!");
            die(); // container will call restart
        }
        else
        {
            // tns out images
            for (int i = 0; i < images.Length; i++)
            {
                images[i].transform.DOMove(
                    new Vector3(images[i].transform.position.x, -10, images[i].transform.position.z),
                    moveTime);
            }

            // DoAsk waits for the slide-out to finish before choosing the next sentence.
            Invoke("DoAsk", moveTime);
        }
    }

    private void DoRelisten(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            if (canClick)
            {
                // Replays the sentence only if it isn't already playing; closed before StartRound
                // and after a correct tap.
                if (!_sManager.IsPlaying(sentenceSoundClips[currentImageIndex]))
                {
                    sentenceSoundClips[currentImageIndex].Play();
                }
            }
        }
    }
}
