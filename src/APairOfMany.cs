/*
 * Runs a two-group quiz: each round, one random index picks both a word and its matching picture,
 * which slide from y 7 and y -9 to their saved scene positions. The player answers with one of two
 * buttons, and clicks count only once the slide-in ends. A right answer plays the voice clip for
 * that index; when the clip ends, both objects slide out and CheckEnd either starts the next round
 * or ends the game after toAsk rounds. The word children, image children and voice clips must
 * share one index order.
 */
using DG.Tweening;

public class APairOfMany : EduUtils.Interface.StarsMainGameScript<int>
{
  public float moveTime = 0.7f;
  public int toAsk = 6;
  public UnityEngine.AudioClip[] _clips;
  public UnityEngine.AudioClip _goodFXClip;
  public UnityEngine.AudioClip _badFXClip;
  public EduUtils.Visual.ParticleSystemCleaner goodEffect;
  public EduUtils.Visual.ObjectSequence word;
  public EduUtils.Visual.ObjectSequence image;
  public UnityEngine.GameObject[] buttons;
  [UnityEngine.SerializeField]
  private int asked;
  /// <summary>
  /// Set true only when the image slide-in completes and cleared on a right answer, so clicks
  /// during motion or voice playback are ignored.
  /// </summary>
  private bool canClick;
  private EduUtils.GameUtil.Randomizer rndWord;
  private int currentQuestionIndex;
  private UnityEngine.Vector3 wordOriginalPosition;
  private UnityEngine.Vector3 imageOriginalPosition;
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
    wordOriginalPosition = word.transform.position;
    imageOriginalPosition = image.transform.position;
    for (int index = 0; index < buttons.Length; ++index)
      buttons[index].AddComponent<EduUtils.Events.MouseEventSystem>().MouseEvent += DoButton;
    rndWord = new EduUtils.GameUtil.Randomizer(word.children, true);
    word.transform.position = new UnityEngine.Vector3(word.transform.position.x, 7f, word.transform.position.z);
    image.transform.position = new UnityEngine.Vector3(image.transform.position.x, -9f, image.transform.position.z);
    DoAsk();
  }

  private void DoAsk()
  {
    RegisterQuestion();
    foreach (UnityEngine.GameObject button in buttons)
    {
      if (!button.activeSelf)
        button.SetActive(true);
    }
    currentQuestionIndex = rndWord.getRandom();
    word.setCurrentChildIndex(currentQuestionIndex);
    image.setCurrentChildIndex(currentQuestionIndex);
    word.transform.DOMove(wordOriginalPosition, moveTime).SetEase(Ease.Linear);
    image.transform.DOMove(imageOriginalPosition, moveTime).SetEase(Ease.Linear).OnComplete(() => canClick = true);
  }

  private void DoButton(UnityEngine.GameObject target, EduUtils.Events.MouseEventType type)
  {
    if (type != EduUtils.Events.MouseEventType.MOUSE_UP || !canClick)
      return;
    int index = System.Array.IndexOf(buttons, target);
    // Button 0 is right for indices 0 to 6 and button 1 for 7 and above; index 3 needs button 0,
    // index 9 needs button 1.
    if (index == 0 && currentQuestionIndex <= 6 || index == 1 && currentQuestionIndex >= 7)
    {
      canClick = false;
      UnityEngine.Debug.Log("Good click!");
      _goodFXSoundclip.Play();
      RegisterAnswer(index, true);
      // Hides the other of the two buttons, so only the chosen one stays shown while the clip
      // plays.
      buttons[index != 0 ? 0 : 1].SetActive(false);
      Instantiate(goodEffect, target.transform.position, UnityEngine.Quaternion.identity);
      _soundClips[currentQuestionIndex].Play().SoundComplete += SoundComplete;
    }
    else
    {
      UnityEngine.Debug.Log("Bad click!");
      _badFXSoundclip.Play();
      RegisterAnswer(index, false);
      // The wrong button is hidden but clicks stay enabled, so the player can still pick the
      // remaining one.
      target.SetActive(false);
    }
  }

  private void SoundComplete(EduUtils.Sound.AudibleSound sound)
  {
    word.transform.DOMove(new UnityEngine.Vector3(word.transform.position.x, 7f, word.transform.position.z), moveTime).SetEase(Ease.Linear);
    // CheckEnd waits for the image slide-out, so the next round's child swap happens only after
    // both objects are back at y 7 and -9.
    image.transform.DOMove(new UnityEngine.Vector3(image.transform.position.x, -9f, image.transform.position.z), moveTime).SetEase(Ease.Linear).OnComplete(CheckEnd);
  }

  private void CheckEnd()
  {
    ++asked;
    if (asked >= toAsk)
    {
      canClick = false;
      UnityEngine.Debug.Log("END GAME GOOD!");
      die();
    }
    else
      DoAsk();
  }
}
