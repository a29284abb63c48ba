/*
 * Runs a two-choice picture quiz with sliding elements. A random picture drops in from above, and
 * two buttons rise from below, one showing the picture's index and one showing a different index.
 * A correct click spawns a particle effect, hides the other button and plays the picture's voice
 * clip. When that clip finishes, the round counter rises and the picture and buttons slide back
 * off screen before the next question. A wrong click hides only the clicked button. After toAsk
 * correct rounds die() ends the game.
 */
using DG.Tweening;
using EduUtils.Events;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using EduUtils.Sound;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Interface;

public class WhatDoYouSee : StarsMainGameScript<uint>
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
    public ObjectSequence[] buttons;

    bool canClick = false;
    Randomizer rndImage;
    Randomizer rndButton;
    int currentImageIndex;
    int goodButtonIndex;
    List<ObjectSequence> alreadyClicked;
    /// <summary>
    /// The on-screen positions captured in Start; every round slides the buttons back to these
    /// positions.
    /// </summary>
    Vector3[] originalButtonPositions;
    Vector3 originalImagePosition;

    SoundManager _sManager;
    List<SoundClip> _soundClips;
    SoundClip _goodFXSoundclip;
    SoundClip _badFXSoundclip;

    void Start ()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        _soundClips = _sManager.addSounds(_clips, "VOICE");
        _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");

        originalButtonPositions = new Vector3[buttons.Length];

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += AnswerClicked;
            originalButtonPositions[i] = buttons[i].transform.position;
            // Buttons are parked at y -7 below the view and the picture at y 9 above it, and each
            // round slides them back to the saved positions.
            buttons[i].transform.position = new Vector3(buttons[i].transform.position.x, -7, buttons[i].transform.position.z);
        }
        originalImagePosition = image.transform.position;
        image.transform.position = new Vector3(image.transform.position.x, 9, image.transform.position.z);
        rndImage = new Randomizer(image.children);
        // Both randomizers draw over image.children, so button indices and picture indices refer
        // to the same pictures.
        rndButton = new Randomizer(image.children);
        DoAsk();
    }

    void DoAsk()
    {
        RegisterQuestion();

        alreadyClicked = new List<ObjectSequence>();
        currentImageIndex = rndImage.getRandom();
        image.setCurrentChildIndex(currentImageIndex);
        // The integer Random.Range excludes 2, so the good answer goes on button 0 or 1.
        goodButtonIndex = Random.Range(0, 2);
        buttons[goodButtonIndex].setCurrentChildIndex(currentImageIndex);
        int badIndex;
        // Redraws until the wrong option is acceptable: it must differ from the picture.
        while (true)
        {
            badIndex = rndButton.getRandom();
            if (badIndex != currentImageIndex)
            {
                // For picture index 2 or 4, index 5 is also rejected as the wrong option; for
                // example, with picture 4, the draws 4, 5, 1 end on 1.
                if (currentImageIndex == 2 || currentImageIndex == 4)
                {
                    if (badIndex != 5)
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
            }
        }
        buttons[goodButtonIndex != 0 ? 0 : 1].setCurrentChildIndex(badIndex);

        for (int i = 0; i < buttons.Length; i++)
        {
            if (!buttons[i].gameObject.activeSelf)
            {
                buttons[i].gameObject.SetActive(true);
            }
            // Buttons hidden in the previous round are re-enabled before they slide back up.
            buttons[i].transform.DOMove(originalButtonPositions[i], moveTime).SetEase(Ease.Linear);
        }
        // Clicks are accepted only once the picture has finished sliding in.
        image.transform.DOMove(originalImagePosition, moveTime).SetEase(Ease.Linear).OnComplete(() =>
        {
            canClick = true;
        });
    }

    void AnswerClicked(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && canClick && !alreadyClicked.Contains(target))
        {
            if (target.CurrentChildIndex == currentImageIndex)
            {
                canClick = false;
                Debug.Log("Good click!");
                _goodFXSoundclip.Play();
                RegisterAnswer(target.CurrentChildIndex, true);
                Instantiate(goodEffect, target.transform.position, Quaternion.identity);
                // Picks the button that was not clicked: if the target is at index 0 it hides 1,
                // otherwise it hides 0.
                int buttonIndex = (System.Array.IndexOf(buttons, target) != 0 ? 0 : 1);
                buttons[buttonIndex].gameObject.SetActive(false);
                // SoundComplete, and so the next round, runs only after this voice clip ends.
                _soundClips[currentImageIndex].Play().SoundComplete += SoundComplete;
            }
            else
            {
                Debug.Log("Bad click!");
                _badFXSoundclip.Play();
                RegisterAnswer(target.CurrentChildIndex, false);
                target.gameObject.SetActive(false);
                // A button that was answered wrongly stays ignored until DoAsk clears the list.
                alreadyClicked.Add(target);
            }
        }
    }

    void SoundComplete(AudibleSound sound)
    {
        // Raised only after a correct answer's clip, so toAsk counts solved rounds.
        asked++;
        if (asked >= toAsk)
        {
            Debug.Log("END GAME GOOD!");
            die();
        }
        else
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                // Slides every button back down to y -7; the picture's slide below uses the same
                // moveTime and triggers DoAsk.
                buttons[i].transform.DOMove(new Vector3(buttons[i].transform.position.x, -7, buttons[i].transform.position.z), moveTime);
            }
            image.transform.DOMove(new Vector3(image.transform.position.x, 9, image.transform.position.z), moveTime).SetEase(Ease.Linear).OnComplete(DoAsk);
        }
    }
}
