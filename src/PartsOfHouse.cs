/*
 * Runs a listening game in which a voice clip names a house part and the player clicks that part
 * among houseParts. DoAsk picks a part different from the previous one, brings every part back to
 * full scale and plays the part's clip; clicks are accepted once no part is still growing. A
 * correct click shrinks the part, and when the shrink ends GoodEffectDone counts the round and
 * either ends the game at toAsk or calls DoAsk. A wrong click hides the part for the rest of the
 * round. The relisten button replays the current clip when it is not already playing.
 */
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class PartsOfHouse : StarsMainGameScript<int>
{
    public AudioClip[] _clips;

    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;

    public ParticleSystemCleaner goodEffect;

    /// <summary>
    /// Indexed like _clips: clip i names houseParts[i].
    /// </summary>
    public GameObject[] houseParts;

    public GameObject relistenButton;

    public int toAsk = 6;
    [SerializeField]
    private int asked;

    private bool canClick;

    private Randomizer rndHousePart;

    private int currentHousePartIndex;
    /// <summary>
    /// Starts at -1 so the first pick is never rejected.
    /// </summary>
    private int lastHousePartIndex = -1;

    private List<GameObject> alreadyClicked;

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

        relistenButton.AddComponent<MouseEventSystem>().MouseEvent += DoRelisten;

        foreach (var o in houseParts)
        {
            o.gameObject.AddComponent<MouseEventSystem>().MouseEvent += AnswerClicked;
        }

        rndHousePart = new Randomizer(houseParts, true);


        DoAsk();
    }

    private void DoAsk ()
    {
        RegisterQuestion();

        alreadyClicked = new List<GameObject>();

        do
        {
            currentHousePartIndex = rndHousePart.getRandom(false);
        } while (currentHousePartIndex == lastHousePartIndex);

        lastHousePartIndex = currentHousePartIndex;


        // Records whether any part has to grow back. If one does, canClick is set by the tween
        // callback instead of at the end of DoAsk.
        bool scaled = false;

        foreach (var o in houseParts)
        {
            if (!o.activeSelf)
            {
                o.SetActive(true);
            }

            // Parts shrunk in the last round (to 0.01 by a correct click, or to 0.001 by a wrong
            // one) grow back to 1 over one second.
            if (o.transform.localScale.x != 1)
            {
                scaled = true;

                // Each growing tween sets canClick when it completes; all of them run for one
                // second.
                o.transform.DOScale(1,1).SetEase(Ease.Linear).OnComplete(delegate { canClick = true ; });
            }
        }

        _soundClips[currentHousePartIndex].Play();


        if (!scaled)
        {
            canClick = true;
        }

    }

    private void AnswerClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.Click && canClick && !alreadyClicked.Contains(target))
        {
            int targetIndex = System.Array.IndexOf(houseParts, target);

            if (targetIndex == currentHousePartIndex)
            {
                // Stays locked until DoAsk opens input again, so a second click during the
                // one-second shrink is ignored.
                canClick = false;
                Debug.Log("Good click!");
                _goodFXSoundclip.Play();

                RegisterAnswer(targetIndex, true);

                Instantiate(goodEffect, target.transform.position, Quaternion.identity);
                target.transform.DOScale(0.01f, 1).SetEase(Ease.Linear).OnComplete(delegate { GoodEffectDone() ; });
            }
            else
            {
                Debug.Log("Bad click!");
                _badFXSoundclip.Play();

                RegisterAnswer(targetIndex, false);
                // Setting the scale below 1 before hiding lets DoAsk see the shrink and grow the
                // part back when it is reactivated.
                target.transform.DOScale(0.001f, 0.01f).SetEase(Ease.Linear);
                target.gameObject.SetActive(false);
                alreadyClicked.Add(target);
            }
        }
    }

    private void GoodEffectDone ()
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
        // Replays only while input is open and the clip is not already playing, so taps cannot
        // stack copies of the clip.
        if (type == MouseEventType.Click && canClick && !_sManager.IsPlaying(_soundClips[currentHousePartIndex]))
        {
            _soundClips[currentHousePartIndex].Play();
        }
    }
}
