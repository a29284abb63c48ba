/*
 * Runs a counting quiz. Each round, a vehicle slides in from x -17 showing dots, a number slides
 * down from y 7, and several buttons rise from y -7 showing one right number and distinct wrong
 * ones. When the vehicle arrives, the number's voice clip plays and clicks open; a relisten button
 * can replay the clip. A right click hides the other buttons and waits for its particle effect,
 * whose end either ends the game after toAsk rounds or slides everything out before DoAsk runs
 * again. One index chooses the shown number, its voice clip and the dot count.
 */
using DG.Tweening;

public class ClickCorrectNumber : EduUtils.Interface.StarsMainGameScript<int>
{
  public float moveTime = 0.7f;
  public int toAsk = 8;
  public UnityEngine.AudioClip[] _clips;
  public UnityEngine.AudioClip _goodFXClip;
  public UnityEngine.AudioClip _badFXClip;
  public EduUtils.Visual.ParticleSystemCleaner goodEffect;
  public EduUtils.Visual.ObjectSequence number;
  public EduUtils.Visual.ObjectSequence vehicle;
  /// <summary>
  /// One dot set per vehicle child. The dot randomizer is built from set 0's elements, so its
  /// indices are also used for set 1.
  /// </summary>
  public EduUtils.GameUtil.MultiDimensionalGameObjectArray[] vehicleDots;
  public EduUtils.Visual.ObjectSequence[] buttons;
  public UnityEngine.GameObject relistenButton;
  [UnityEngine.SerializeField]
  private int asked;
  private bool canClick;
  private EduUtils.GameUtil.Randomizer rndNumber;
  private EduUtils.GameUtil.Randomizer rndVehicleDot;
  private int currentNumberIndex;
  private int currentVehicleIndex;
  private int goodButtonIndex;
  private UnityEngine.Vector3[] originalButtonPositions;
  private UnityEngine.Vector3 originalNumberPosition;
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
    originalButtonPositions = new UnityEngine.Vector3[buttons.Length];
    for (int index = 0; index < buttons.Length; ++index)
    {
      buttons[index].gameObject.AddComponent<EduUtils.Events.SequenceMouseEvent>().MouseEvent += DoButton;
      originalButtonPositions[index] = buttons[index].transform.position;
      buttons[index].transform.position = new UnityEngine.Vector3(buttons[index].transform.position.x, -7f, buttons[index].transform.position.z);
    }
    originalNumberPosition = number.transform.position;
    number.transform.position = new UnityEngine.Vector3(number.transform.position.x, 7f, number.transform.position.z);
    relistenButton.AddComponent<EduUtils.Events.MouseEventSystem>().MouseEvent += DoRelisten;
    rndNumber = new EduUtils.GameUtil.Randomizer(number.children, true);
    rndVehicleDot = new EduUtils.GameUtil.Randomizer(vehicleDots[0].elements, true);
    // Starts as 0 or 1, but DoAsk flips it before use, so the two vehicles alternate every round.
    currentVehicleIndex = UnityEngine.Random.Range(0, 2);
    DoAsk();
  }

  private void DoAsk()
  {
    // The vehicle left to x 17 at the end of the last round, so snapping it to x -17 makes it
    // enter from the other side.
    vehicle.transform.position = new UnityEngine.Vector3(-17f, vehicle.transform.position.y, vehicle.transform.position.z);
    RegisterQuestion();
    foreach (EduUtils.Visual.ObjectSequence button in buttons)
    {
      if (!button.gameObject.activeSelf)
        button.gameObject.SetActive(true);
    }
    currentNumberIndex = rndNumber.getRandom();
    number.setCurrentChildIndex(currentNumberIndex);
    currentVehicleIndex = currentVehicleIndex != 0 ? 0 : 1;
    vehicle.setCurrentChildIndex(currentVehicleIndex);
    foreach (UnityEngine.GameObject element in vehicleDots[currentVehicleIndex].elements)
      element.SetActive(false);
    // Shows currentNumberIndex + 1 dots at slots drawn from the dot randomizer: index 0 shows one
    // dot, index 4 shows five.
    for (int index = 0; index <= currentNumberIndex; ++index)
      vehicleDots[currentVehicleIndex][rndVehicleDot.getRandom()].SetActive(true);
    rndVehicleDot.randomRule.Reset();
    // The right number goes to button 0, 1 or 2.
    goodButtonIndex = UnityEngine.Random.Range(0, 3);
    // Seeded with the right number, so each wrong button redraws until its number matches neither
    // the right one nor an earlier wrong one. For example, right index 2 with draws 2, 5, 5, 1
    // gives wrong buttons 5 and 1.
    System.Collections.Generic.List<int> usedNumberIndexes = new System.Collections.Generic.List<int>();
    usedNumberIndexes.Add(currentNumberIndex);
    for (int index = 0; index < buttons.Length; ++index)
    {
      if (!buttons[index].gameObject.activeSelf)
        buttons[index].gameObject.SetActive(true);
      if (index == goodButtonIndex)
      {
        buttons[index].setCurrentChildIndex(currentNumberIndex);
      }
      else
      {
        int wrongNumberIndex;
        do
        {
          wrongNumberIndex = rndNumber.getRandom();
        }
        while (usedNumberIndexes.Contains(wrongNumberIndex));
        usedNumberIndexes.Add(wrongNumberIndex);
        buttons[index].setCurrentChildIndex(wrongNumberIndex);
      }
      buttons[index].transform.DOMove(originalButtonPositions[index], moveTime).SetEase(Ease.Linear);
    }
    number.transform.DOMove(originalNumberPosition, moveTime).SetEase(Ease.Linear);
    // The voice clip and clicks wait for the vehicle's arrival, so nothing can be answered while
    // the round slides in.
    vehicle.transform.DOMove(UnityEngine.Vector3.zero, moveTime).SetEase(Ease.Linear).OnComplete(() =>
    {
      _soundClips[currentNumberIndex].Play();
      canClick = true;
    });
  }

  private void DoRelisten(UnityEngine.GameObject target, EduUtils.Events.MouseEventType type)
  {
    // Replays only when clicks are open and the number's clip isn't already playing, so repeated
    // taps don't overlap it.
    if (type != EduUtils.Events.MouseEventType.MOUSE_UP || !canClick || _sManager.IsPlaying(_soundClips[currentNumberIndex]))
      return;
    _soundClips[currentNumberIndex].Play();
  }

  private void DoButton(EduUtils.Visual.ObjectSequence target, EduUtils.Events.MouseEventType type)
  {
    if (type != EduUtils.Events.MouseEventType.MOUSE_UP || !canClick)
      return;
    int index = System.Array.IndexOf(buttons, target);
    if (index == goodButtonIndex)
    {
      canClick = false;
      UnityEngine.Debug.Log("Good click!");
      _goodFXSoundclip.Play();
      RegisterAnswer(index, true);
      for (int i = 0; i < buttons.Length; ++i)
      {
        if (buttons[i] != target)
          buttons[i].gameObject.SetActive(false);
      }
      // The next round is driven by the effect's completion event, not by a voice clip.
      Instantiate(goodEffect, target.transform.position, UnityEngine.Quaternion.identity).ParticleSystemDone += GoodEffectDone;
    }
    else
    {
      UnityEngine.Debug.Log("Bad click!");
      _badFXSoundclip.Play();
      RegisterAnswer(index, false);
      // The wrong button is hidden while clicks stay enabled, so the player keeps trying the rest.
      target.gameObject.SetActive(false);
    }
  }

  private void GoodEffectDone(EduUtils.Events.ParticleSystemEvent target)
  {
    ++asked;
    if (asked >= toAsk)
    {
      canClick = false;
      UnityEngine.Debug.Log("END GAME GOOD!");
      die();
    }
    else
    {
      for (int index = 0; index < buttons.Length; ++index)
        buttons[index].transform.DOMove(new UnityEngine.Vector3(buttons[index].transform.position.x, -7f, buttons[index].transform.position.z), moveTime);
      number.transform.DOMoveY(7f, moveTime).SetEase(Ease.Linear);
      vehicle.transform.DOMoveX(17f, moveTime).SetEase(Ease.Linear).OnComplete(DoAsk);
    }
  }
}
