/*
 * Runs a listening game in which a voice clip names a school item and the player clicks it, after
 * which it flies into the bag. Each item is asked at most once: usedItemIndexes records asked
 * items, and DoAsk reactivates only unused items while regrowing all of them. StartRound plays the
 * clip and opens input 0.71 s later, just after the 0.7 s grow. A correct click fades, shrinks and
 * moves the item to ghiozdanPosition, then hides it and calls GoodEffectDone, which ends the game
 * at toAsk or asks again.
 */
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class SchoolObjects : StarsMainGameScript<int>
{
    public AudioClip[] _clips;

    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;

    public ParticleSystemCleaner goodEffect;

    /// <summary>
    /// Indexed like _clips: clip i names schoolObjects[i].
    /// </summary>
    public GameObject[] schoolObjects;

    public GameObject relistenButton;

    /// <summary>
    /// Must not exceed schoolObjects.Length, since each index is drawn only once and the selection
    /// loop in DoAsk would otherwise never end.
    /// </summary>
    public int toAsk = 6;
    [SerializeField]
    private int asked;

    /// <summary>
    /// Items already asked. They stay hidden in later rounds and are never drawn again.
    /// </summary>
    private List<int> usedItemIndexes = new List<int>();

    private bool canClick;

    private Randomizer rndAnswer;

    private int currentAnswerIndex;

    private List<GameObject> alreadyClicked;

    private SoundManager _sManager;
    private List<SoundClip> _soundClips;

    private SoundClip _goodFXSoundclip;
    private SoundClip _badFXSoundclip;

    public Transform ghiozdanPosition;

    void Start ()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();

        _soundClips = _sManager.addSounds(_clips, "VOICE");

        _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");

        relistenButton.AddComponent<MouseEventSystem>().MouseEvent += DoRelisten;

        foreach (GameObject o in schoolObjects)
        {
            o.gameObject.AddComponent<MouseEventSystem>().MouseEvent += AnswerClicked;
            // Items start near zero so that the first DoAsk grows them in.
            o.transform.DOScale(0.01f, 0.01f).SetEase(Ease.Linear);
        }

        rndAnswer = new Randomizer(schoolObjects, true);

        DoAsk();
    }

    private void DoAsk ()
    {
        RegisterQuestion();

        alreadyClicked = new List<GameObject>();

        for (int i = 0; i < schoolObjects.Length; i++)
        {
            // Items clicked wrongly come back in the next round, but items already answered stay
            // hidden.
            if (!schoolObjects[i].activeSelf && !usedItemIndexes.Contains(i))
            {
                schoolObjects[i].SetActive(true);
            }
            schoolObjects[i].transform.DOScale(1, 0.7f).SetEase(Ease.Linear);
        }

        // Redraws until an index not yet used comes up.
        do
        {
            currentAnswerIndex = rndAnswer.getRandom(false);
        } while (usedItemIndexes.Contains(currentAnswerIndex));

        usedItemIndexes.Add(currentAnswerIndex);
        
        // 0.71 s is just past the 0.7 s grow, so the clip plays and input opens once the items are
        // full size.
        Invoke("StartRound", 0.71f);

    }

    private void StartRound ()
    {
        _soundClips[currentAnswerIndex].Play();
        canClick = true;
    }

    private void AnswerClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.Click && canClick && !alreadyClicked.Contains(target))
        {
            int targetIndex = System.Array.IndexOf(schoolObjects, target);

            if (targetIndex == currentAnswerIndex)
            {
                canClick = false;
                Debug.Log("Good click!");
                _goodFXSoundclip.Play();

                RegisterAnswer(targetIndex, true);

                Instantiate(goodEffect, target.transform.position, Quaternion.identity);
                
                // Fade, shrink and move all run 0.7 s, so the item reaches the bag already
                // invisible; there it is hidden, so it cannot be tapped again.
                target.GetComponent<SpriteRenderer>().DOFade(0, 0.7f).SetEase(Ease.Linear);
                target.transform.DOScale(0.1f, 0.7f).SetEase(Ease.Linear);
                
                target.transform.DOMove(ghiozdanPosition.position, 0.7f).SetEase(Ease.Linear).OnComplete(delegate { target.SetActive(false); GoodEffectDone() ; });
            }
            else
            {
                Debug.Log("Bad click!");
                _badFXSoundclip.Play();

                RegisterAnswer(targetIndex, false);
                // Shrunk before hiding so that DoAsk grows it back from near zero when it is
                // reactivated.
                target.transform.DOScale(0.01f, 0.01f).SetEase(Ease.Linear);
                target.gameObject.SetActive(false);
                alreadyClicked.Add(target);
            }
        }
    }

    private void GoodEffectDone ()
    {
        // With toAsk 6, the sixth correct item ends the game.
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
        // Replays only while input is open and the clip is not already playing.
        if (type == MouseEventType.Click && canClick && !_sManager.IsPlaying(_soundClips[currentAnswerIndex]))
        {
            _soundClips[currentAnswerIndex].Play();
        }
    }
}
