/*
 * Runs a round-based quiz: one child from a sequence is shown, a voice clip is played, and the
 * player must click the matching object among schoolObjects. Start registers the sounds and click
 * handlers and calls DoAsk. DoAsk picks the child and which of its liked objects to ask, then
 * grows the objects into view. StartRound then plays the clip whose index equals that object's
 * index and opens clicks. AnswerClicked hides wrong picks; a right pick grows the object, and when
 * that tween ends GoodEffectDone counts the round and either calls die or runs DoAsk again.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Interface;

public class FindWhatChildrenLike : StarsMainGameScript<int>
{
     public AudioClip[] _clips;
     public AudioClip _goodFXClip, _badFXClip;
     public ParticleSystemCleaner goodEffect;
    public ObjectSequence child;
    [System.Serializable]
    public struct WhatChildrenLike
    {
        /// <summary>
        /// Indexes into schoolObjects and into the clip list returned for _clips. Only entries 0
        /// and 1 are ever read, so each child needs at least two.
        /// </summary>
        public int[] likedObjectIndexes;
    }
    public WhatChildrenLike[] whatChildrenLike;

    public GameObject[] schoolObjects; 
    public GameObject relistenButton;

    /// <summary>
    /// Number of correct answers needed before die() is called; wrong clicks are not counted here.
    /// </summary>
    public int toAsk = 6;

    [SerializeField]
    private int asked = 0;

    private bool canClick = false;
    private Randomizer rndAnswer;
    private Randomizer rndChild;
    private int currentAnswerIndex, currentChildIndex;
    private List<GameObject> alreadyClicked;
    /// <summary>
    /// Entries are "child_answer", e.g. "2_1". A child's two entries are cleared when it is drawn
    /// with both used, so it can be asked again.
    /// </summary>
    private List<string> usedIndexCombinations = new List<string>();

    private int lastAnswerIndex = -1;
    private int lastChildIndex = -1;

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

        foreach(GameObject schoolObject in schoolObjects)
        {
            schoolObject.gameObject.AddComponent<MouseEventSystem>().MouseEvent += AnswerClicked;
            // Shrinks every object to almost nothing at once so DoAsk can grow them into view.
            schoolObject.transform.DOScale(0.01f, 0.01f).SetEase(Ease.InOutQuad);
        }
        rndAnswer = new Randomizer(schoolObjects, true);
        rndChild = new Randomizer(child.children, true);
        DoAsk();
       
    }
    private void DoAsk()
    {
        RegisterQuestion();
        alreadyClicked = new List<GameObject>();
       
        // Redraws until the child differs from the previous round's, so the same child never
        // appears twice in a row.
        do
        {
            currentChildIndex = rndChild.getRandom();
        }
        while (currentChildIndex == lastChildIndex);

        lastChildIndex = currentChildIndex;
        child.setCurrentChildIndex(currentChildIndex);

        // Once both of this child's answers have been asked, its entries are dropped so the pair
        // can be asked again; this also guarantees the loop below finds a free answer. E.g. with
        // "3_0" and "3_1" stored and child 3 drawn, both are removed and either 0 or 1 may follow.
        if (usedIndexCombinations.Contains(currentChildIndex + "_0") && usedIndexCombinations.Contains(currentChildIndex + "_1"))
            usedIndexCombinations.RemoveAll(combination => combination.StartsWith(currentChildIndex + "_"));

        // Random.Range with ints excludes the upper bound, so the answer slot is 0 or 1.
        do
        {
            currentAnswerIndex = Random.Range(0, 2);
        }
        while (usedIndexCombinations.Contains(currentChildIndex.ToString() + "_" + currentAnswerIndex.ToString()));

        usedIndexCombinations.Add(currentChildIndex.ToString() + "_" + currentAnswerIndex.ToString());


       
        // Brings back objects hidden by wrong clicks and returns every object, including the
        // previous correct one left at 1.3, to full size.
        foreach(GameObject schoolObject in schoolObjects)
        {
            if(!schoolObject.activeSelf)
            {
                schoolObject.SetActive(true);
            }
            schoolObject.transform.DOScale(1f, 0.7f).SetEase(Ease.InOutQuad);
            
           
        }

        // Waits just past the 0.7 s grow tween before the clip plays and clicks open.
        Invoke("StartRound", 0.71f);
    }

    private void StartRound()
    {
        _soundClips[whatChildrenLike[currentChildIndex].likedObjectIndexes[currentAnswerIndex]].Play();

        canClick = true;
    }
    private void AnswerClicked(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.MOUSE_DOWN && canClick && !alreadyClicked.Contains(target))
        {
            // Position in schoolObjects, compared with the liked object index for the current
            // child and answer slot.
            int index = System.Array.IndexOf(schoolObjects, target);

            if (index == whatChildrenLike[currentChildIndex].likedObjectIndexes[currentAnswerIndex])
            {
                // Locks further clicks until the next StartRound so the round cannot be scored
                // twice.
                canClick = false;
                Debug.Log("Good click!");
                _goodFXSoundclip.Play();

                RegisterAnswer(index, true);
                Instantiate(goodEffect, target.transform.position, Quaternion.identity);
                // The next round starts only after this grow tween completes.
                target.transform.DOScale(1.3f, 0.7f).SetEase(Ease.InOutQuad).OnComplete(() => GoodEffectDone());
            }
            else
            {
                Debug.Log("Bad click!");
                _badFXSoundclip.Play();

                RegisterAnswer(index, false);
                // A wrong object is hidden and remembered so it cannot be clicked again this
                // round; DoAsk reactivates it.
                target.transform.DOScale(0.01f, 0.01f).SetEase(Ease.InOutQuad);
                target.gameObject.SetActive(false);
                alreadyClicked.Add(target);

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
        if (type == MouseEventType.MOUSE_DOWN && canClick)
        {
            // Replays the current clip only while answers are open and only when it is not already
            // playing.
            if (!_sManager.IsPlaying(_soundClips[whatChildrenLike[currentChildIndex].likedObjectIndexes[currentAnswerIndex]]))
            {
                _soundClips[whatChildrenLike[currentChildIndex].likedObjectIndexes[currentAnswerIndex]].Play();
            }
        }
    }

}
