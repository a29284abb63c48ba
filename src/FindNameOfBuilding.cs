/*
 * Runs a two-choice picture quiz. A random picture from the image sequence fades in, and two
 * buttons fade in with it: one shows the same child index and the other shows a different one.
 * Clicking the button whose index matches the picture counts as correct. It hides the other
 * buttons, spawns a particle effect and plays the voice clip for that index. When the clip
 * finishes, the round counter advances and everything fades out before the next question. A wrong
 * click hides only the clicked button, so the player keeps trying on the same question until it is
 * solved.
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

public class FindNameOfBuilding : StarsMainGameScript<uint> {

    /// <summary>
    /// Duration in seconds of every fade-in and fade-out tween in a round.
    /// </summary>
    public float moveTime = 0.7f;
    public int toAsk = 6;
    /// <summary>
    /// Voice clips are looked up by image child index, so their order has to follow image.children.
    /// </summary>
    public AudioClip[] _clips;
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;
    [SerializeField]
    int asked = 0;

    public ParticleSystemCleaner goodEffect;

    public ObjectSequence image;
    public ObjectSequence[] buttons;
    public SpriteRenderer[] buttonRenderers;

    bool canClick = false;
    Randomizer rndImage;
    Randomizer rndButton;
    int currentImageIndex;
    int goodButtonIndex;
    List<ObjectSequence> alreadyClicked;
    SpriteRenderer[] buttonCurrentChildRenderers;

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
        
        buttonCurrentChildRenderers = new SpriteRenderer[buttons.Length];

        foreach (ObjectSequence button in buttons)
        {
            // Each button reports its own ObjectSequence to AnswerClicked, which compares that
            // button's shown index with the picture.
            button.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += AnswerClicked;
        }

        rndImage = new Randomizer(image.children);
        // Both randomizers draw from image.children, so a button's child index names the same
        // picture as the image's index.
        rndButton = new Randomizer(image.children);
        DoAsk();
    }

    void DoAsk()
    {
        RegisterQuestion();

        alreadyClicked = new List<ObjectSequence>();
        currentImageIndex = rndImage.getRandom();
        image.setCurrentChildIndex(currentImageIndex);
        image.CurrentChild.GetComponent<SpriteRenderer>().DOFade(1, moveTime).SetEase(Ease.Linear);

        // The integer overload of Random.Range excludes the upper bound, so this picks button 0 or
        // 1 and only the first two buttons are given a picture.
        goodButtonIndex = Random.Range(0, 2);
        buttons[goodButtonIndex].setCurrentChildIndex(currentImageIndex);
        int badIndex;
        // Redraws until the wrong option differs from the shown picture, so the two buttons never
        // show the same index.
        do
        {
            badIndex = rndButton.getRandom();
        }
        while (badIndex == currentImageIndex);
        // Picks the other of the two buttons: good 0 gives 1, good 1 gives 0.
        buttons[goodButtonIndex != 0 ? 0 : 1].setCurrentChildIndex(badIndex);

        for (int i = 0; i < buttons.Length; i++)
        {
            // Buttons hidden by the previous round's clicks are switched back on before they fade
            // in.
            if (!buttons[i].gameObject.activeSelf)
            {
                buttons[i].gameObject.SetActive(true);
            }
            buttonRenderers[i].DOFade(1, moveTime).SetEase(Ease.Linear);
            buttons[i].CurrentChild.GetComponent<SpriteRenderer>().DOFade(1, moveTime).SetEase(Ease.Linear);
        }

        canClick = true;
    }

    void AnswerClicked(ObjectSequence target, MouseEventType type)
    {
        // Ignores anything but mouse-down, clicks while a correct answer is being resolved, and a
        // button already hidden by a wrong click this round.
        if (type == MouseEventType.MouseDown && canClick && !alreadyClicked.Contains(target))
        {
            if (target.CurrentChildIndex == currentImageIndex)
            {
                canClick = false;
                Debug.Log("Good click!");
                _goodFXSoundclip.Play();
                RegisterAnswer(target.CurrentChildIndex, true);

                for(int i = 0;i< buttons.Length; i++)
                {
                    if(buttons[i]!= target)
                    {
                        buttons[i].gameObject.SetActive(false);
                    }
                }
                Instantiate(goodEffect, target.transform.position, Quaternion.identity);
                // The next round is driven by the end of this clip rather than by the particle
                // effect.
                _soundClips[currentImageIndex].Play().SoundComplete += SoundComplete;
            }
            else
            {
                Debug.Log("Bad click!");
                _badFXSoundclip.Play();
                RegisterAnswer(target.CurrentChildIndex, false);
                // With two buttons, hiding the wrong one leaves only the correct button to click.
                target.gameObject.SetActive(false);
                alreadyClicked.Add(target);
            }
        }
    }

    void SoundComplete(AudibleSound sound)
    {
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
                buttonRenderers[i].DOFade(0, moveTime).SetEase(Ease.Linear);
                buttons[i].CurrentChild.GetComponent<SpriteRenderer>().DOFade(0, moveTime).SetEase(Ease.Linear);
            }
            // Only the image fade calls DoAsk; the button fades use the same moveTime, so they
            // finish at about the same moment.
            image.CurrentChild.GetComponent<SpriteRenderer>().DOFade(0, moveTime).SetEase(Ease.Linear).OnComplete(DoAsk);
        }
    }
}
