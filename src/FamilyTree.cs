/*
 * Runs a four-round matching game over a family-tree picture. Start picks four image indexes and
 * hides their tree picture and captions. It copies their sprites into the right-hand tiles,
 * putting the second captions into random slots. Each round, DoAsk picks one of the four, blinks
 * its frame and plays its voice clip. The player must click the matching right-hand picture and
 * then the matching caption, with the canClick, canImageClick and canText2Click flags and the
 * alreadyClicked list gating the two stages. The success particle's completion callback,
 * GoodEffectDone, starts the next round or finishes the game.
 */
using UnityEngine;
using System.Collections;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.Sound;
using System.Collections.Generic;
using EduUtils.Interface;
using DG.Tweening;
using EduUtils.GameUtil;

public class FamilyTree : StarsMainGameScript<uint>
{
    // Audioclips, FXclips, Particle Effects

    public AudioClip[] _clips;
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;
    public ParticleSystemCleaner goodEffect;

    // Other GOs

    public GameObject relistenButton;

    // Sprites

    public ObjectSequence[] cadres;
    public ObjectSequence[] cadresRight;
    public GameObject[] rightSideCadreParents;

    public ObjectSequence[] images;
    public ObjectSequence[] imagesRight;
    public ObjectSequence[] texts1;
    public ObjectSequence[] texts1Right;
    public ObjectSequence[] texts2;
    public ObjectSequence[] texts2Right;
    /// <summary>
    /// Paired by index with texts2Right: these parents are tinted per stage and shaken or hidden
    /// when their caption is clicked.
    /// </summary>
    public SpriteRenderer[] texsts2RightParents;

    // Initialisation
    int toAsk = 4;
    public float blinkTime = 0.2f;

    // Others
    int[] currentImageIndexes;
    /// <summary>
    /// A slot from 0 to toAsk - 1 into currentImageIndexes, not an image index itself.
    /// </summary>
    int correctAskedIndex;
    Randomizer rndImage, rndAsked;
    [SerializeField] int asked = 0;
    /// <summary>
    /// Holds the tiles clicked wrongly in the current round, pictures and captions together, so
    /// each wrong tile is penalised once; DoAsk replaces the list.
    /// </summary>
    List<ObjectSequence> alreadyClicked;
    IEnumerator startBlinking;
    SpriteRenderer currentCadruRenderer;
    /// <summary>
    /// canClick gates the whole round including relisten, canImageClick the picture stage and
    /// canText2Click the caption stage.
    /// </summary>
    bool canClick, canImageClick, canText2Click;

    SoundManager _sManager;
    List<SoundClip> _soundClips;
    SoundClip _goodFXSoundclip, _badFXSoundclip;

    void Start()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        // The returned list is indexed by image index (via currentImageIndexes), so _clips must be
        // ordered like images.
        _soundClips = _sManager.addSounds(_clips, "VOICE");
        _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");

        relistenButton.AddComponent<MouseEventSystem>().MouseEvent += DoRelisten;
        foreach (ObjectSequence os in imagesRight) { os.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += ImageRightClicked; }
        foreach (ObjectSequence os in texts2Right) { os.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += Text2RightClicked; }

        rndImage = new Randomizer(images, true);
        // Drawn once per round in DoAsk to choose which of the chosen slots is asked.
        rndAsked = new Randomizer(0, toAsk - 1, true);

        // Used only in the loop below to place each caption in a random right-hand caption slot.
        Randomizer rndText2Right = new Randomizer(texts2Right, false);

        currentImageIndexes = new int[toAsk];

        List<int> consIndexes = new List<int>();
        for (int i = 0; i < toAsk; i++)
        {
            currentImageIndexes[i] = rndImage.getRandom(false); // Could be chosen multiple times
            // Redraws until the value is not the excluded index and forms none of the listed pairs
            // with an earlier pick; for example, if 8 was picked earlier and 9 comes up, it is
            // drawn again.
            while (currentImageIndexes[i] == 7 || // Baba
                (consIndexes.Contains(8) && currentImageIndexes[i] == 9) || // Brat - surori
                (consIndexes.Contains(9) && currentImageIndexes[i] == 8) || // Surori - brat
                (consIndexes.Contains(2) && currentImageIndexes[i] == 5) || // Socrii mici - gineri
                (consIndexes.Contains(5) && currentImageIndexes[i] == 2) || // Gineri - socrii mici
                (consIndexes.Contains(3) && currentImageIndexes[i] == 4) || // Fiica - fiul
                (consIndexes.Contains(4) && currentImageIndexes[i] == 3) || // Fiul - fiica
                (consIndexes.Contains(2) && currentImageIndexes[i] == 3) || // Socrii mici - fiica
                (consIndexes.Contains(3) && currentImageIndexes[i] == 2) || // Fiica - socrii mici
                (consIndexes.Contains(4) && currentImageIndexes[i] == 5) || // Fiul - ginere
                (consIndexes.Contains(5) && currentImageIndexes[i] == 4) || // Ginere - fiul
                (consIndexes.Contains(0) && currentImageIndexes[i] == 1) || // Moasa - soacra
                (consIndexes.Contains(1) && currentImageIndexes[i] == 0)) // Soacra - moasa
            {
                currentImageIndexes[i] = rndImage.getRandom(false);
            }

            consIndexes.Add(currentImageIndexes[i]);

            // Text2RightClicked adds this one back once the round's caption is matched.
            cadres[currentImageIndexes[i]].setCurrentChildIndex(cadres[currentImageIndexes[i]].CurrentChildIndex - 1); // mama cadru z-index minus 1, necesita pentru ca altfel ar aparea deasupra imaginii child
            // Reads the index just lowered, so the right-hand frame shows the same adjusted child.
            cadresRight[i].setCurrentChildIndex(cadres[currentImageIndexes[i]].CurrentChildIndex);

            // Slot i gets the chosen entry's picture sprite; the tree copy is hidden until that
            // round is answered.
            imagesRight[i].setCurrentChildIndex(images[currentImageIndexes[i]].CurrentChildIndex);
            images[currentImageIndexes[i]].gameObject.SetActive(false);

            texts1Right[i].setCurrentChildIndex(texts1[currentImageIndexes[i]].CurrentChildIndex);
            texts1[currentImageIndexes[i]].gameObject.SetActive(false);

            // Captions land in a random slot, so matching a caption relies on its child index, not
            // on sharing the picture's slot.
            texts2Right[rndText2Right.getRandom(false)].setCurrentChildIndex(texts2[currentImageIndexes[i]].CurrentChildIndex);
            texts2[currentImageIndexes[i]].gameObject.SetActive(false);
        }

        DoAsk();
    }

    /// <summary>
    /// Starts a round in the picture stage: right-hand frames and pictures white, caption parents
    /// grey.
    /// </summary>
    void DoAsk()
    {
        // Counts the picture question; ImageRightClicked registers the caption question
        // separately.
        RegisterQuestion();
        alreadyClicked = new List<ObjectSequence>(); // resetare

        // Resetare daca e cazul

        foreach (ObjectSequence os in cadresRight)
        {
            os.CurrentChild.GetComponent<SpriteRenderer>().color = Color.white;
        }

        foreach (ObjectSequence os in imagesRight)
        {
            os.CurrentChild.GetComponent<SpriteRenderer>().color = Color.white;
        }

        foreach (SpriteRenderer s in texsts2RightParents)
        {
            s.color = Color.grey;
        }

        correctAskedIndex = rndAsked.getRandom(false);

        currentCadruRenderer = cadres[currentImageIndexes[correctAskedIndex]].CurrentChild.GetComponent<SpriteRenderer>(); // Culoarea cadrului curent

        // The enumerator is stored so the click handler can stop this exact coroutine.
        startBlinking = StartBlinking();
        StartCoroutine(startBlinking);

        _soundClips[currentImageIndexes[correctAskedIndex]].Play(); // curent cadru sa aiba voce

        canClick = true;
        canImageClick = true;
    }

    /// <summary>
    /// Fades to 0.2 alpha over blinkTime, waits, then back to 1, so one cycle lasts twice blinkTime
    /// (0.4 s with the default 0.2); loops until stopped.
    /// </summary>
    IEnumerator StartBlinking()
    {
        while (true)
        {
            currentCadruRenderer.DOFade(0.2f, blinkTime).SetEase(Ease.Linear);
            yield return new WaitForSeconds(blinkTime);
            currentCadruRenderer.DOFade(1, blinkTime).SetEase(Ease.Linear);
            yield return new WaitForSeconds(blinkTime);
        }
    }

    void ImageRightClicked(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN_ON && canClick && canImageClick && !alreadyClicked.Contains(target))
        {
            // Position of the clicked tile, used to hide or shake its parent frame.
            int rightImageIndex = System.Array.IndexOf(imagesRight, target);

            // Right when the clicked tile shows the same sprite child as the asked entry's tree
            // picture.
            if (target.CurrentChildIndex == images[currentImageIndexes[correctAskedIndex]].CurrentChildIndex)
            {
                canImageClick = false;
                Debug.Log("Good click!");
                _goodFXSoundclip.Play();
                RegisterAnswer(target.CurrentChildIndex, true);
                Instantiate(goodEffect, target.transform.position, Quaternion.identity);

                // Stopping the coroutine leaves a fade running, so DOKill cancels it and a short
                // fade snaps the frame back to full alpha.
                StopCoroutine(startBlinking);
                currentCadruRenderer.DOKill();
                currentCadruRenderer.DOFade(1f, 0.01f).SetEase(Ease.Linear);

                rightSideCadreParents[rightImageIndex].gameObject.SetActive(false);

                images[currentImageIndexes[correctAskedIndex]].gameObject.SetActive(true);
                texts1[currentImageIndexes[correctAskedIndex]].gameObject.SetActive(true);

                // Swaps tints to signal the caption stage: pictures grey, captions white.
                foreach (ObjectSequence os in cadresRight)
                {
                    os.CurrentChild.GetComponent<SpriteRenderer>().color = Color.grey;
                }

                foreach (ObjectSequence os in imagesRight)
                {
                    os.CurrentChild.GetComponent<SpriteRenderer>().color = Color.grey;
                }

                foreach (SpriteRenderer s in texsts2RightParents)
                {
                    s.color = Color.white;
                }

                RegisterQuestion();

                canText2Click = true;
            }
            else
            {
                Debug.Log("Bad click!");
                _badFXSoundclip.Play();
                RegisterAnswer(target.CurrentChildIndex, false);

                // Shakes horizontally by 0.3 units for 0.5 s, fading out at the end.
                rightSideCadreParents[rightImageIndex].transform.DOShakePosition(0.5f, new Vector3(0.3f, 0f, 0f), 10, 90, false, true);

                alreadyClicked.Add(target);
            }
        }
    }

    void Text2RightClicked(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN_ON && canClick && canText2Click && !alreadyClicked.Contains(target))
        {
            int rightText2Index = System.Array.IndexOf(texts2Right, target);

            if (target.CurrentChildIndex == texts2[currentImageIndexes[correctAskedIndex]].CurrentChildIndex)
            {
                // Blocks all clicks, relisten included, until the next DoAsk.
                canClick = false;
                canText2Click = false;
                Debug.Log("Good click!");
                _goodFXSoundclip.Play();
                RegisterAnswer(target.CurrentChildIndex, true);

                texsts2RightParents[rightText2Index].gameObject.SetActive(false);
                texts2[currentImageIndexes[correctAskedIndex]].gameObject.SetActive(true);

                // Restores the frame's child index lowered in Start.
                cadres[currentImageIndexes[correctAskedIndex]].setCurrentChildIndex(cadres[currentImageIndexes[correctAskedIndex]].CurrentChildIndex + 1);

                var particle = Instantiate(goodEffect, target.transform.position, Quaternion.identity);

                // The next round waits for this particle to report it has finished.
                particle.ParticleSystemDone += GoodEffectDone;
            }
            else
            {
                Debug.Log("Bad click!");
                _badFXSoundclip.Play();
                RegisterAnswer(target.CurrentChildIndex, false);

                texsts2RightParents[rightText2Index].transform.DOShakePosition(0.5f, new Vector3(0.3f, 0f, 0f), 10, 90, false, true);

                alreadyClicked.Add(target);
            }
        }
    }

    void GoodEffectDone(ParticleSystemEvent target)
    {
        // asked counts completed rounds; after toAsk of them one more effect plays, and its end
        // calls die.
        asked++;

        if (asked >= toAsk)
        {
            _goodFXSoundclip.Play();

            var particle = Instantiate(goodEffect, new Vector3(-2.59f, 0, 0), Quaternion.identity);
            particle.ParticleSystemDone += FinalGoodEffectDone;
        }
        else
        {
            DoAsk();
        }
    }

    void FinalGoodEffectDone(ParticleSystemEvent target)
    {
        Debug.Log("END GAME GOOD!");
        die();
    }

    void DoRelisten(GameObject target, MouseEventType type)
    {
        // Replays the asked voice only while input is open and the clip is not already playing, so
        // replays never overlap.
        if (type == MouseEventType.MOUSE_DOWN_ON && canClick && !_sManager.IsPlaying(_soundClips[currentImageIndexes[correctAskedIndex]])) // curent cadru sa aiba voce
        {
            _soundClips[currentImageIndexes[correctAskedIndex]].Play();
        }
    }
}
