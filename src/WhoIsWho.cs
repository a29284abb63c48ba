/*
 * Runs a five-round naming game. Start picks five image indexes, hides their answer texts, paints
 * their pictures black and raises the top answer tiles to y = 6. Each round, DoAsk picks one of
 * the five and fills the top tiles with the answer in a random slot plus distinct distractors,
 * then slides them down. It blinks the asked frame, picture and caption together and plays the
 * voice clip. A right click in TopTextClicked stops the blinking and reveals the entry. It then
 * fires a particle whose completion, GoodEffectDone, lifts the tiles and calls DoAsk after
 * moveTime, or ends the game.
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

public class WhoIsWho : StarsMainGameScript<uint>
{
    // Audioclips, FXclips, Particle Effects

    public AudioClip[] _clips;
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;
    public ParticleSystemCleaner goodEffect;

    // Other GOs

    public GameObject relistenButton;
    /// <summary>
    /// Indexed by image index; the asked entry's parent is made active once answered.
    /// </summary>
    public GameObject[] cadreParents;

    // Sprites

    public ObjectSequence[] cadre;
    public ObjectSequence[] images;
    public ObjectSequence[] texts1;
    public ObjectSequence[] texts;
    /// <summary>
    /// topTexts and topTextParents are paired by index.
    /// </summary>
    public ObjectSequence[] topTexts;
    public GameObject[] topTextParents;

    // Initialisation
    int toAsk = 5;
    public float blinkTime = 0.2f;
    /// <summary>
    /// Serves both as tween duration and as the delay before the next DoAsk, so new answers are set
    /// only after the tiles have risen.
    /// </summary>
    public float moveTime = 0.7f;

    // Others
    int[] currentImageIndexes;
    int correctAskedIndex;
    Randomizer rndImage, rndAsked, rndText;
    [SerializeField] int asked = 0;
    List<ObjectSequence> alreadyClicked;
    IEnumerator startBlinking;
    /// <summary>
    /// Slot in topTexts that holds the correct answer this round.
    /// </summary>
    int correctTextIndex;
    Vector3[] originalTopTextPositions;
    SpriteRenderer cadruRenderer, imageRenderer, text1Renderer;
    bool canClick;

    SoundManager _sManager;
    List<SoundClip> _soundClips;
    SoundClip _goodFXSoundclip, _badFXSoundclip;

    void Start()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        _soundClips = _sManager.addSounds(_clips, "VOICE");
        _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");

        relistenButton.AddComponent<MouseEventSystem>().MouseEvent += DoRelisten;

        originalTopTextPositions = new Vector3[topTextParents.Length];

        // Uses topTexts.Length to index topTextParents and the positions array, so the two arrays
        // must be the same length.
        for (int i = 0; i < topTexts.Length; i++)
        {
            topTexts[i].gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += TopTextClicked;
            originalTopTextPositions[i] = topTextParents[i].transform.position;
            // Tiles start at y = 6 and each DoAsk tweens them down to the saved positions.
            topTextParents[i].transform.position = new Vector3(topTextParents[i].transform.position.x, 6f, topTextParents[i].transform.position.z);
        }

        rndImage = new Randomizer(images, true);
        rndAsked = new Randomizer(0, toAsk - 1, true); // randomizeaza intre 0 si 4 o singura data
        // Distractor child indexes are drawn over the children of texts[0].
        rndText = new Randomizer(texts[0].children, true); // initializeaza o data doar

        currentImageIndexes = new int[toAsk];
        List<int> consIndexes = new List<int>();
        for (int i = 0; i < toAsk; i++)
        {
            currentImageIndexes[i] = rndImage.getRandom(false); // Could be chosen multiple times
            // Redraws like FamilyTree: the excluded index and the listed pairs are rejected; with
            // 10 already picked, 11 or 12 is drawn again.
            while (currentImageIndexes[i] == 9 || // tati fictiv
                (consIndexes.Contains(0) && currentImageIndexes[i] == 2) || // bunici
                (consIndexes.Contains(2) && currentImageIndexes[i] == 0) ||
                (consIndexes.Contains(1) && currentImageIndexes[i] == 3) || // mama si fiica
                (consIndexes.Contains(0) && currentImageIndexes[i] == 1) || // mama si fiul
                (consIndexes.Contains(1) && currentImageIndexes[i] == 0) ||
                (consIndexes.Contains(2) && currentImageIndexes[i] == 3) || // tata si fiul
                (consIndexes.Contains(3) && currentImageIndexes[i] == 2) ||
                (consIndexes.Contains(4) && currentImageIndexes[i] == 5) || // bunicii ginere
                (consIndexes.Contains(5) && currentImageIndexes[i] == 4) ||
                (consIndexes.Contains(6) && currentImageIndexes[i] == 7) || // bunica sot
                (consIndexes.Contains(7) && currentImageIndexes[i] == 6) ||
                (consIndexes.Contains(3) && currentImageIndexes[i] == 1) || // fiica si fiul
                (consIndexes.Contains(4) && currentImageIndexes[i] == 7) || // bunica nora
                (consIndexes.Contains(7) && currentImageIndexes[i] == 4) ||
                (consIndexes.Contains(5) && currentImageIndexes[i] == 6) || // bunicul gineri
                (consIndexes.Contains(6) && currentImageIndexes[i] == 5) ||
                (consIndexes.Contains(10) && currentImageIndexes[i] == 11) || // un nepot
                (consIndexes.Contains(10) && currentImageIndexes[i] == 12) ||
                (consIndexes.Contains(11) && currentImageIndexes[i] == 10) ||
                (consIndexes.Contains(11) && currentImageIndexes[i] == 12) ||
                (consIndexes.Contains(12) && currentImageIndexes[i] == 10) ||
                (consIndexes.Contains(12) && currentImageIndexes[i] == 11))
            {
                currentImageIndexes[i] = rndImage.getRandom(false);
            }

            consIndexes.Add(currentImageIndexes[i]);

            // The entry's answer text stays hidden and its picture black until it is answered.
            texts[currentImageIndexes[i]].gameObject.SetActive(false);
            images[currentImageIndexes[i]].CurrentChild.GetComponent<SpriteRenderer>().color = Color.black;
        }

        DoAsk();
    }

    void DoAsk()
    {
        RegisterQuestion();
        alreadyClicked = new List<ObjectSequence>(); // resetare
        correctAskedIndex = rndAsked.getRandom(false);
        // The int overload excludes the upper bound, so with three tiles this yields 0, 1 or 2.
        correctTextIndex = Random.Range(0, topTexts.Length);

        ///////////////////////////////////////////      
        int set;
        // Seeded with the correct index so distractors repeat neither the answer nor each other.
        List<int> setList = new List<int>();
        setList.Add((int)texts[currentImageIndexes[correctAskedIndex]].CurrentChildIndex);
        for (int i = 0; i < topTexts.Length; i++)
        {
            // Brings back tiles hidden after the previous correct answer.
            if (!topTextParents[i].activeSelf)
            {
                topTextParents[i].SetActive(true);
            }

            if (i == correctTextIndex)
            {
                topTexts[i].setCurrentChildIndex(texts[currentImageIndexes[correctAskedIndex]].CurrentChildIndex);
            }
            else
            {
                // Repeats until an unused value comes back, so texts[0] needs at least as many
                // children as there are top tiles or this never ends.
                do
                {
                    set = rndText.getRandom(false);
                } while (setList.Contains(set));

                setList.Add(set);
                topTexts[i].setCurrentChildIndex(set);
            }

            topTextParents[i].transform.DOMove(originalTopTextPositions[i], moveTime).SetEase(Ease.Linear);
        }
        /////////////////////////////////////////// pozitionari si gena de setare texte

        cadruRenderer = cadre[currentImageIndexes[correctAskedIndex]].CurrentChild.GetComponent<SpriteRenderer>(); // culoarea cadrului si a imaginii curente
        imageRenderer = images[currentImageIndexes[correctAskedIndex]].CurrentChild.GetComponent<SpriteRenderer>();
        text1Renderer = texts1[currentImageIndexes[correctAskedIndex]].CurrentChild.GetComponent<SpriteRenderer>();

        startBlinking = StartBlinking();
        StartCoroutine(startBlinking);

        _soundClips[currentImageIndexes[correctAskedIndex]].Play(); // curent cadru sa aiba voce

        canClick = true;
    }

    /// <summary>
    /// Each step targets 0.3 when alpha is exactly 1 and 1 otherwise, so the three renderers
    /// alternate 1 → 0.3 → 1 every blinkTime.
    /// </summary>
    IEnumerator StartBlinking()
    {
        while (true)
        {
            cadruRenderer.DOFade(cadruRenderer.color.a == 1 ? 0.3f : 1f, blinkTime).SetEase(Ease.Linear);
            imageRenderer.DOFade(imageRenderer.color.a == 1 ? 0.3f : 1f, blinkTime).SetEase(Ease.Linear);
            text1Renderer.DOFade(text1Renderer.color.a == 1 ? 0.3f : 1f, blinkTime).SetEase(Ease.Linear);
            yield return new WaitForSeconds(blinkTime);
        }
    }

    void TopTextClicked(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN_ON && canClick && !alreadyClicked.Contains(target))
        {
            int topTextIndex = System.Array.IndexOf(topTexts, target);

            // Right when the clicked tile shows the asked entry's text child.
            if (target.CurrentChildIndex == texts[currentImageIndexes[correctAskedIndex]].CurrentChildIndex)
            {
                canClick = false;
                Debug.Log("Good click!");
                _goodFXSoundclip.Play();
                RegisterAnswer(target.CurrentChildIndex, true);

                // Stopping leaves fades running; each DOKill cancels them before a short fade
                // restores full alpha.
                StopCoroutine(startBlinking);

                cadruRenderer.DOKill();
                cadruRenderer.DOFade(1f, 0.01f).SetEase(Ease.Linear);

                imageRenderer.DOKill();
                imageRenderer.DOFade(1f, 0.01f).SetEase(Ease.Linear);

                text1Renderer.DOKill();
                text1Renderer.DOFade(1f, 0.01f).SetEase(Ease.Linear);

                if (!cadreParents[currentImageIndexes[correctAskedIndex]].gameObject.activeSelf) cadreParents[currentImageIndexes[correctAskedIndex]].gameObject.SetActive(true);

                texts[currentImageIndexes[correctAskedIndex]].gameObject.SetActive(true);

                // Hides every tile except the clicked one, leaving the answer visible.
                for (int i = 0; i < topTextParents.Length; i++)
                {
                    if (i != topTextIndex)
                    {
                        topTextParents[i].SetActive(false);
                    }
                }

                // Replaces the black silhouette set in Start.
                images[currentImageIndexes[correctAskedIndex]].CurrentChild.GetComponent<SpriteRenderer>().color = Color.white;

                var particle = Instantiate(goodEffect, target.transform.position, Quaternion.identity);

                particle.ParticleSystemDone += GoodEffectDone;
            }
            else
            {
                Debug.Log("Bad click!");
                _badFXSoundclip.Play();
                RegisterAnswer(target.CurrentChildIndex, false);

                // Wrong tiles shake and are added to alreadyClicked, so repeat clicks do nothing
                // this round.
                topTextParents[topTextIndex].transform.DOShakePosition(0.5f, new Vector3(0.3f, 0f, 0f), 10, 90, false, true);

                alreadyClicked.Add(target);
            }
        }
    }

    void GoodEffectDone(ParticleSystemEvent target)
    {
        asked++;

        // After the last round the final effect plays at the origin and its end calls die.
        if (asked >= toAsk)
        {
            _goodFXSoundclip.Play();

            var particle = Instantiate(goodEffect, Vector3.zero, Quaternion.identity);
            particle.ParticleSystemDone += FinalGoodEffectDone;
        }
        else
        {
            // Lifts tiles back to y = 6; Invoke calls DoAsk by name, so the string must match the
            // method.
            for (int i = 0; i < topTextParents.Length; i++)
            {
                topTextParents[i].transform.DOMove(new Vector3(topTextParents[i].transform.position.x, 6f, topTextParents[i].transform.position.z), moveTime);
            }
            Invoke("DoAsk", moveTime);
        }
    }

    void FinalGoodEffectDone(ParticleSystemEvent target)
    {
        Debug.Log("END GAME GOOD!");
        die();
    }

    void DoRelisten(GameObject target, MouseEventType type)
    {
        // Replays the asked voice only while input is open and the clip is not already playing.
        if (type == MouseEventType.MOUSE_DOWN_ON && canClick && !_sManager.IsPlaying(_soundClips[currentImageIndexes[correctAskedIndex]])) // curent cadru sa aiba voce
        {
            _soundClips[currentImageIndexes[correctAskedIndex]].Play();
        }
    }
}
