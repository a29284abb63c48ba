/*
 * Runs a sentence-completion quiz. Each round fades in a random sentence, never the previous one,
 * with its frame, point marker and hidden answer, plus pictures of which one is the right match.
 * Clicks open once the sentence has faded in. Wrong pictures are hidden one by one; the right one
 * reveals the answer, fades the other pictures and plays the sentence's voice clip. When the clip
 * ends, the round is counted and everything fades out, and DoAsk runs again on the sentence fade's
 * completion until toAsk rounds end the game. The sentence index selects the sentence child,
 * answer sequence, frame, point, voice clip and a block of three picture children.
 */
using DG.Tweening;

public class CompleteTheSentences : EduUtils.Interface.StarsMainGameScript<int>
{
  public float moveTime = 0.7f;
  public int toAsk = 5;
  public UnityEngine.AudioClip[] _clips;
  public UnityEngine.AudioClip _goodFXClip;
  public UnityEngine.AudioClip _badFXClip;
  public EduUtils.Visual.ParticleSystemCleaner goodEffect;
  public EduUtils.Visual.ObjectSequence sentence;
  public UnityEngine.SpriteRenderer[] sentenceCadreRenderers;
  public UnityEngine.SpriteRenderer[] pointRenderers;
  public EduUtils.Visual.ObjectSequence[] answers;
  public EduUtils.Visual.ObjectSequence[] images;
  public UnityEngine.SpriteRenderer[] imageCadre;
  [UnityEngine.SerializeField]
  private int asked;
  private bool canClick;
  private EduUtils.GameUtil.Randomizer rndSentence;
  private int currentSentenceIndex;
  private int correctImageIndex;
  /// <summary>
  /// Pictures already rejected this round; rebuilt in each DoAsk so a rejected picture can't be
  /// answered twice.
  /// </summary>
  private System.Collections.Generic.List<EduUtils.Visual.ObjectSequence> alreadyClicked;
  private UnityEngine.SpriteRenderer sentenceCurrentChildRenderer;
  /// <summary>
  /// Renderers of each picture's current child, refreshed every round so the fades act on the child
  /// actually shown.
  /// </summary>
  private UnityEngine.SpriteRenderer[] imageCurrentChildRenderers;
  /// <summary>
  /// -1 lets the first draw pass the no-repeat check.
  /// </summary>
  private int lastSentenceIndex = -1;
  private EduUtils.Sound.SoundManager _sManager;
  private System.Collections.Generic.List<EduUtils.Sound.SoundClip> _soundClips;
  private EduUtils.Sound.SoundClip _goodFXSoundclip;
  private EduUtils.Sound.SoundClip _badFXSoundclip;

  private void Start()
  {
    EduUtils.Sound.SoundManager.reset();
    _sManager = EduUtils.Sound.SoundManager.getInstance();
    _soundClips = _sManager.addSounds(_clips, "VOICE");
    _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
    _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");
    imageCurrentChildRenderers = new UnityEngine.SpriteRenderer[images.Length];
    for (int index = 0; index < images.Length; ++index)
      images[index].gameObject.AddComponent<EduUtils.Events.SequenceMouseEvent>().MouseEvent += AnswerClicked;
    rndSentence = new EduUtils.GameUtil.Randomizer(sentence.children, true);
    DoAsk();
  }

  private void DoAsk()
  {
    RegisterQuestion();
    alreadyClicked = new System.Collections.Generic.List<EduUtils.Visual.ObjectSequence>();
    // Redraws until the sentence differs from the last round's, so no sentence is asked twice in a
    // row.
    do
    {
      currentSentenceIndex = rndSentence.getRandom();
    }
    while (currentSentenceIndex == lastSentenceIndex);
    lastSentenceIndex = currentSentenceIndex;
    sentence.setCurrentChildIndex(currentSentenceIndex);
    sentenceCurrentChildRenderer = sentence.CurrentChild.GetComponent<UnityEngine.SpriteRenderer>();
    // The answer sequence for a sentence is indexed by that same sentence index, and it stays
    // hidden until the correct picture is clicked. A sentence asked again had its answer faded out
    // at the end of its last round, so it is faded back in while hidden.
    answers[currentSentenceIndex].setCurrentChildIndex(currentSentenceIndex);
    if (answers[currentSentenceIndex].gameObject.activeSelf)
      answers[currentSentenceIndex].gameObject.SetActive(false);
    answers[currentSentenceIndex].CurrentChild.GetComponent<UnityEngine.SpriteRenderer>().DOFade(1f, moveTime).SetEase(Ease.Linear);
    // The right picture goes to slot 0, 1 or 2.
    correctImageIndex = UnityEngine.Random.Range(0, 3);
    System.Collections.Generic.List<int> usedOffsets = new System.Collections.Generic.List<int>();
    // Offset 0 is reserved for the right picture, so wrong ones redraw from Range(1, 3), which
    // gives 1 or 2, until unused. For sentence 2, the right picture shows child 6 and the other
    // two show 7 and 8 in random order.
    usedOffsets.Add(0);
    for (int index = 0; index < images.Length; ++index)
    {
      if (!images[index].gameObject.activeSelf)
        images[index].gameObject.SetActive(true);
      if (index == correctImageIndex)
      {
        images[index].setCurrentChildIndex(3 * currentSentenceIndex);
      }
      else
      {
        int offset;
        do
        {
          offset = UnityEngine.Random.Range(1, 3);
        }
        while (usedOffsets.Contains(offset));
        usedOffsets.Add(offset);
        images[index].setCurrentChildIndex(3 * currentSentenceIndex + offset);
      }
      imageCurrentChildRenderers[index] = images[index].CurrentChild.GetComponent<UnityEngine.SpriteRenderer>();
      imageCurrentChildRenderers[index].DOFade(1f, moveTime).SetEase(Ease.Linear);
      imageCadre[index].DOFade(1f, moveTime).SetEase(Ease.Linear);
    }
    sentenceCadreRenderers[currentSentenceIndex].DOFade(1f, moveTime).SetEase(Ease.Linear);
    pointRenderers[currentSentenceIndex].DOFade(1f, moveTime).SetEase(Ease.Linear);
    // Only the sentence fade's completion opens clicks; the other fades run for the same time.
    sentenceCurrentChildRenderer.DOFade(1f, moveTime).SetEase(Ease.Linear).OnComplete(() => canClick = true);
  }

  private void AnswerClicked(EduUtils.Visual.ObjectSequence target, EduUtils.Events.MouseEventType type)
  {
    if (type != EduUtils.Events.MouseEventType.MOUSE_UP || !canClick || alreadyClicked.Contains(target))
      return;
    int index = System.Array.IndexOf(images, target);
    if (index == correctImageIndex)
    {
      canClick = false;
      UnityEngine.Debug.Log("Good click!");
      _goodFXSoundclip.Play();
      RegisterAnswer(index, true);
      answers[currentSentenceIndex].gameObject.SetActive(true);
      Instantiate(goodEffect, target.transform.position, UnityEngine.Quaternion.identity);
      for (int i = 0; i < images.Length; ++i)
      {
        if (images[i] != target)
        {
          // Only the other pictures fade, in 0.3 seconds, leaving the right one visible while the
          // voice clip plays.
          imageCurrentChildRenderers[i].DOFade(0.0f, 0.3f).SetEase(Ease.Linear);
          imageCadre[i].DOFade(0.0f, 0.3f).SetEase(Ease.Linear);
        }
      }
      _soundClips[currentSentenceIndex].Play().SoundComplete += SoundComplete;
    }
    else
    {
      UnityEngine.Debug.Log("Bad click!");
      _badFXSoundclip.Play();
      RegisterAnswer(index, false);
      target.gameObject.SetActive(false);
      // Clicks stay enabled after a wrong picture, so the player keeps choosing among the rest.
      alreadyClicked.Add(target);
    }
  }

  private void SoundComplete(EduUtils.Sound.AudibleSound sound)
  {
    ++asked;
    if (asked >= toAsk)
    {
      // canClick needs no reset here, because the right click already cleared it.
      UnityEngine.Debug.Log("END GAME GOOD!");
      die();
    }
    else
    {
      for (int index = 0; index < images.Length; ++index)
      {
        // Every picture fades now, including the right one. The answer child is only faded and
        // stays active, which is why DoAsk checks activeSelf when that sentence comes back.
        imageCurrentChildRenderers[index].DOFade(0.0f, 0.3f).SetEase(Ease.Linear);
        imageCadre[index].DOFade(0.0f, 0.3f).SetEase(Ease.Linear);
      }
      sentenceCadreRenderers[currentSentenceIndex].DOFade(0.0f, moveTime).SetEase(Ease.Linear);
      pointRenderers[currentSentenceIndex].DOFade(0.0f, moveTime).SetEase(Ease.Linear);
      answers[currentSentenceIndex].CurrentChild.GetComponent<UnityEngine.SpriteRenderer>().DOFade(0.0f, moveTime).SetEase(Ease.Linear);
      // DoAsk waits for the sentence fade, so the next sentence child is swapped in only after the
      // old one has faded out.
      sentenceCurrentChildRenderer.DOFade(0.0f, moveTime).SetEase(Ease.Linear).OnComplete(DoAsk);
    }
  }
}
