/*
 * Runs a clothes-sorting game. Each round a child picture alternates between two figures, a voice
 * clip names one item of clothing, and the player taps the cloth slot that holds it. Start
 * registers sounds, hooks tap handlers, saves slot positions and builds the randomizers. DoAsk
 * restores every slot, picks a target item not used before and fills the other slots with distinct
 * distractors. ClothClicked either hides a wrong slot or animates the right one into the
 * container. MoveDone counts the round and re-enters DoAsk until toAsk rounds are done.
 */
using System;
using EduUtils.Common;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using Random = UnityEngine.Random;

public class HelpPackingCloths : StarsMainGameScript<int>
{
    public AudioClip[] _clips;

    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;
    public ParticleSystemCleaner goodEffect;
    
    public GameObject relistenButton;
    
    public ObjectSequence child;
    public ObjectSequence[] cloths;
    /// <summary>
    /// Two waypoints for the packing animation: the tapped cloth first moves to element 0, then to
    /// element 1.
    /// </summary>
    public Transform[] containerPositions;
    
    public float moveTime = 0.3f;
    
    public int toAsk = 6;
    [SerializeField] private int asked;
    private bool canClick;

    private Randomizer rndBoyCloth;
    private Randomizer rndBadBoyCloth;
    private Randomizer rndGirlCloth;
    private Randomizer rndBadGirlCloth;
    private Randomizer rndCloth;
    private Randomizer rndAllCloths;

    private int currentChildIndex;
    private int currentGoodClothIndex;

    /// <summary>
    /// Slot in cloths that holds the right item this round. currentGoodClothIndex, by contrast, is
    /// the child index shown in that slot and also the voice clip index.
    /// </summary>
    private int goodCloth;

    private List<ObjectSequence> alreadyClicked;
    /// <summary>
    /// Kept for the whole game, so a target item is never asked twice.
    /// </summary>
    private List<int> usedGoodIndexes;

    private int lastGoodClothIndex = -1;
    /// <summary>
    /// Figure shown in the previous round; DoAsk shows the other one.
    /// </summary>
    private int lastChild = -1;

    private Vector3[] clothOriginalPositions;
	private SoundManager _sManager;
	private List<SoundClip> _soundClips;
	private SoundClip _goodFXSoundclip;
	private SoundClip _badFXSoundclip;
    private void Start ()
    {
		SoundManager.reset();
		_sManager = SoundManager.getInstance();
		_soundClips = _sManager.addSounds( _clips, "VOICE" );
		_goodFXSoundclip = _sManager.addSound( _goodFXClip, "SFX" );
		_badFXSoundclip = _sManager.addSound( _badFXClip, "SFX" );
		relistenButton.AddComponent<MouseEventSystem>().MouseEvent += DoRelisten;
		clothOriginalPositions = new Vector3[cloths.Length];
		for (int i = 0; i < cloths.Length; i++)
		{
			cloths[i].gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += (ClothClicked);
			clothOriginalPositions[i] = cloths[i].transform.position;
		}

		usedGoodIndexes = new List<int>();
		// Figure 0 uses the bounds 0 and 6, and figure 1 uses 7 and the last child index. Target
		// and distractor draws use separate randomizers over the same bounds.
		rndBoyCloth = new Randomizer( 0, 6, true );
		rndBadBoyCloth = new Randomizer( 0, 6, true );
		rndGirlCloth = new Randomizer( 7, cloths[0].children.Length-1, true );
		rndBadGirlCloth = new Randomizer( 7, cloths[0].children.Length-1, true );
		rndCloth = new Randomizer( cloths, true );
		rndAllCloths = new Randomizer( cloths[0].children, true );
		// A random 0 or 1 here makes the first round's figure random, since DoAsk always takes the
		// opposite.
		lastChild = Random.Range( 0, 2 );
		DoAsk();
    }

    private void DoAsk()
    {
	    RegisterQuestion();
	    alreadyClicked = new List<ObjectSequence>();
	    // Alternates figures: lastChild 0 gives 1, and anything else gives 0.
	    currentChildIndex = lastChild == 0 ? 1 : 0;
	    lastChild = currentChildIndex;
	    child.setCurrentChildIndex( currentChildIndex );
	    do
	    {
		    // Redraws until the item has not been a target earlier in the game.
		    currentGoodClothIndex = currentChildIndex == 0 ? rndBoyCloth.getRandom(false) : rndGirlCloth.getRandom(false);
	    } while (usedGoodIndexes.Contains( currentGoodClothIndex  ));
	    usedGoodIndexes.Add( currentGoodClothIndex );
	    
	    goodCloth = rndCloth.getRandom( false );
	    int bad;
	    List<int> usedClothIndexes = new List<int>();
	    // Seeding with the target keeps every distractor different from it and from each other.
	    usedClothIndexes.Add( currentGoodClothIndex );
	    for (int i = 0; i < cloths.Length; i++)
	    {
		    if (!cloths[i].gameObject.activeSelf)
		    {
			    cloths[i].gameObject.SetActive( true );
		    }

		    // A cloth packed last round was moved and shrunk to near zero, so its position and
		    // scale are restored before reuse.
		    if (cloths[i].transform.position != clothOriginalPositions[i])
		    {
			    cloths[i].transform.position = clothOriginalPositions[i];
		    }
		    if (cloths[i].transform.localScale.x != 1)
		    {
			    // A 0.01 second tween puts the scale back to 1 almost at once.
			    cloths[i].transform.DOScale( 1, 0.01f );
		    }
		    if (i == goodCloth)
		    {
			    cloths[i].setCurrentChildIndex( currentGoodClothIndex );
		    }
		    else
		    {
			    do
			    {
				    // Distractors come from the same figure's index bounds as the target.
				    bad = currentChildIndex == 0 ? rndBadBoyCloth.getRandom( false ) : rndBadGirlCloth.getRandom( false );
			    } while (usedClothIndexes.Contains( bad ));
			    usedClothIndexes.Add( bad );
			    cloths[i].setCurrentChildIndex( bad );
		    }
	    }
	    // Input opens as soon as the clip starts; unlike the other games, no intro animation gates
	    // it.
	    _soundClips[currentGoodClothIndex].Play();
	    canClick = true;
    }

    private void ClothClicked(ObjectSequence target, MouseEventType type)
    {
	    if (type == MouseEventType.MouseDown && canClick && !alreadyClicked.Contains( target ))
	    {
		    int index = Array.IndexOf( cloths, target );
		    if (index == goodCloth)
		    {
			    canClick = false;
			    Debug.Log( "Good click!" );
			    _goodFXSoundclip.Play();
			    RegisterAnswer( index, true );
			    // This effect is only visual; progress is driven by the move completion instead.
			    Instantiate( goodEffect, target.transform.position, Quaternion.identity );
			    // Each scale tween ends 0.01 s before its move, so the cloth has finished
			    // shrinking when it arrives.
			    target.transform.DOScale( 0.5f, moveTime-0.01f ).SetEase( Ease.InBack );
			    // Two chained moves: first to waypoint 0 at half size, then to waypoint 1 while
			    // shrinking almost to nothing. MoveDone runs only after the second move.
			    target.transform.DOMove( containerPositions[0].position, moveTime).SetEase( Ease.InBack ).OnComplete(()=>
			    {
				    target.transform.DOScale( 0.001f, moveTime - 0.01f ).SetEase( Ease.InBack );
				    target.transform.DOMove( containerPositions[1].position, moveTime ).SetEase( Ease.InBack )
					    .OnComplete( MoveDone );

			    });
		    }
		    else
		    {
			    Debug.Log( "Bad click!" );
			    _badFXSoundclip.Play();
			    RegisterAnswer( index, false );
			    target.gameObject.SetActive( false );
			    alreadyClicked.Add( target );
		    }
	    }
    }

    private void MoveDone()
    {
	    // Runs once per correct answer after the packing animation; on the last round die() ends
	    // the game instead of asking again.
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
	    if (type == MouseEventType.MouseDown && canClick && !_sManager.IsPlaying( _soundClips[currentGoodClothIndex] ))
	    {
		    _soundClips[currentGoodClothIndex].Play();
	    }
    }
}
