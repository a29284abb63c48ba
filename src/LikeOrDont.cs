/*
 * Runs a two-step round. A sentence clip is played in either a liked or a not-liked form, and the
 * player first clicks the matching one of two buttons, then the image slot showing the round's
 * picture. DoAsk picks the image index and the liked flag, places the buttons, and fills the image
 * slots with one right picture and random other ones. After the grow tween, StartRound plays the
 * sentence. The shared canClick flag gates both handlers, while canIconClick and canImageClick
 * make the button step come before the image step. A right image shrinks all images, and
 * GoodEffectDone counts the round and either calls die or asks again.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Interface;

public class LikeOrDont : StarsMainGameScript<int>
{
     public AudioClip[] _clips;
     public AudioClip _goodFXClip, _badFXClip;
     public ParticleSystemCleaner goodEffect;
    public ObjectSequence sentence;
    /// <summary>
    /// Picture slots; the image index drawn from images[0].children is set on every slot, so each
    /// slot needs children in the same order.
    /// </summary>
    public ObjectSequence[] images;
    /// <summary>
    /// Index 0 answers a liked sentence and index 1 a not-liked one, as ButtonClicked checks.
    /// </summary>
    public GameObject[] buttons;

    public GameObject relistenButton;
    public Transform buttonsParentTransform;
    /// <summary>
    /// X positions for the button group, indexed by sentence index, so it needs an entry for every
    /// sentence child used.
    /// </summary>
    public float[] buttonsParentX;

    public int toAsk = 6;

    [SerializeField]
    private int asked = 0;

    private int lastImageIndex = -1;


    private bool canClick = false, canIconClick, canImageClick;
    private Randomizer rndImage;
    private int currentImageIndex;
    private List<GameObject> alreadyClicked;
    private List<ObjectSequence> alreadyImageClicked;
    private bool isLiked;
    /// <summary>
    /// halfWay splits the sentence children: the first half is used when isLiked is true and the
    /// second half otherwise, both in image order. soundSentenceIndex picks both the clip and the
    /// sentence child.
    /// </summary>
    private int halfWay, goodAnswerI, soundSentenceIndex;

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

        foreach(GameObject g in buttons)
        {
            g.AddComponent<MouseEventSystem>().MouseEvent += ButtonClicked;
        }

        foreach(ObjectSequence os in images)
        {
            os.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += ImageClicked;
            os.transform.DOScale(0.01f, 0.01f).SetEase(Ease.InOutQuad);

        }

        rndImage = new Randomizer(images[0].children, true);
        // Integer division: with 10 sentence children halfWay is 5, so image 2 uses sentence 2
        // when liked and sentence 7 when not.
        halfWay = sentence.children.Length / 2;
        DoAsk();
       
    }

    private void DoAsk()
    {
        canImageClick = false;
        RegisterQuestion();
        alreadyClicked = new List<GameObject>();
        alreadyImageClicked = new List<ObjectSequence>();
       
        foreach(GameObject g in buttons)
        {
            if(!g.gameObject.activeSelf)
            {
                g.gameObject.SetActive(true);
            }

            // Only buttons changed last round need a tween: the right one grew to 1.2 and the
            // wrong one shrank to near zero.
            if(g.transform.localScale.x != 1)
            {
                g.transform.DOScale(1f, 0.7f).SetEase(Ease.InOutQuad);
            }

        }

        // The same image never repeats in consecutive rounds.
        do
        {
            currentImageIndex = rndImage.getRandom();
        }
        while (currentImageIndex == lastImageIndex);

        lastImageIndex = currentImageIndex;

        // Gives a roughly even chance of a liked or a not-liked sentence.
        isLiked = Random.Range(0f, 1f) > 0.5f ? true : false;

        if(isLiked)
        {
            sentence.setCurrentChildIndex(currentImageIndex);
            soundSentenceIndex = currentImageIndex;
            buttonsParentTransform.position = new Vector3(buttonsParentX[currentImageIndex], buttonsParentTransform.position.y, buttonsParentTransform.position.z);
        }
        else
        {
            sentence.setCurrentChildIndex(halfWay + currentImageIndex);
            soundSentenceIndex = halfWay + currentImageIndex;
            buttonsParentTransform.position = new Vector3(buttonsParentX[halfWay + currentImageIndex], buttonsParentTransform.position.y, buttonsParentTransform.position.z);

        }

        // Slot 0 or 1 gets the right picture; every other slot gets a random different one.
        goodAnswerI = Random.Range(0, 2);

        for(int i = 0; i < images.Length; i++)
        {
            if (!images[i].gameObject.activeSelf)
            {
                images[i].gameObject.SetActive(true);
            }
            if (i == goodAnswerI)
            {
                images[i].setCurrentChildIndex(currentImageIndex);
            }
            else
            {
                int rand;

                // Redraws any distractor equal to the right image, so the right picture appears
                // only in slot goodAnswerI.
                do
                {
                    rand = rndImage.getRandom();
                }
                while (rand == currentImageIndex);

                images[i].setCurrentChildIndex(rand);
            }

            images[i].transform.DOScale(1f, 0.7f).SetEase(Ease.InOutQuad);
            
        }

        // Waits just past the 0.7 s grow tweens before the sentence plays and clicks open.
        Invoke("StartRound", 0.71f);
    }

    private void StartRound()
    {
        _soundClips[soundSentenceIndex].Play();

        canIconClick = true;
        canClick = true;
    }
    private void ButtonClicked(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.MOUSE_DOWN && canClick && canIconClick && !alreadyClicked.Contains(target))
        {
            int index = System.Array.IndexOf(buttons, target);

            // Button 0 is right for a liked sentence and button 1 for a not-liked one.
            if ((index == 0 && isLiked) || (index == 1 && !isLiked))
            {
                // Moves from the button step to the image step; canClick stays true so the images
                // can be clicked.
                canIconClick = false;
                canImageClick = true;
                Debug.Log("Good click!");
                _goodFXSoundclip.Play();
                // Index 0 maps to 1 and any other index to 0, so this hides the other button of a
                // two-button pair.
                buttons[index == 0 ? 1 : 0].transform.DOScale(0.001f, 0.01f).SetEase(Ease.InOutQuad);
                buttons[index == 0 ? 1 : 0].SetActive(false);
                RegisterAnswer(index, true);
                // The image step is recorded as a separate question, so each round registers two
                // questions.
                RegisterQuestion();
                Instantiate(goodEffect, target.transform.position, Quaternion.identity);
                target.transform.DOScale(1.2f, 0.7f).SetEase(Ease.InOutQuad);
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

    private void ImageClicked(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClick && canImageClick && !alreadyImageClicked.Contains(target))
        {
            int index = System.Array.IndexOf(images, target);

            // A click is right when the slot shows the round's image, checked by its child index
            // rather than by slot position.
            if (target.CurrentChildIndex == currentImageIndex)
            {
                canClick = false;
                canImageClick = false;
                Debug.Log("Good click!");
                _goodFXSoundclip.Play();
                // Hides the other slot of a two-slot pair, the same way as the buttons.
                images[index == 0 ? 1 : 0].gameObject.SetActive(false);
                RegisterAnswer(index, true);
                Instantiate(goodEffect, target.transform.position, Quaternion.identity);
                // After a 1.2 s grow, all images shrink over 0.7 s, and GoodEffectDone runs just
                // after that shrink ends.
                target.transform.DOScale(1.2f, 1.2f).SetEase(Ease.InOutQuad).OnComplete(() =>
                {
                    foreach(ObjectSequence os in images)
                    {
                        os.transform.DOScale(0.01f, 0.7f).SetEase(Ease.InOutQuad);
                    }

                    Invoke("GoodEffectDone", 0.71f);
                    
                });
            }
            else
            {
                Debug.Log("Bad click!");
                _badFXSoundclip.Play();

                // A wrong image is hidden and kept out of further clicks this round; DoAsk
                // reactivates it.
                RegisterAnswer(index, false);
                target.transform.DOScale(0.01f, 0.01f).SetEase(Ease.InOutQuad);
                target.gameObject.SetActive(false);
                alreadyImageClicked.Add(target);

            }
        }
    }

    private void GoodEffectDone()
    {
        asked++;
       
        if(asked >= toAsk)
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
        // Replay is allowed during both steps, since only canClick is checked.
        if (type == MouseEventType.MOUSE_DOWN && canClick && !_sManager.IsPlaying(_soundClips[soundSentenceIndex]))
        {
            _soundClips[soundSentenceIndex].Play();
        }
    }

}
