/*
 * Runs a three-choice reading game. A question picture fades in with its voice clip, and the
 * player picks which of three answer pictures shows the same item. Each slot also gets a randomly
 * chosen corner graphic. Start registers sounds, hooks tap handlers on the answers, saves and
 * parks their parent transforms below the screen and hides the question. DoAsk chooses the
 * question and fills the slots, and AnswerClicked hides wrong slots or keeps the right one.
 * GoodEffectDone counts the round, fades and parks everything, and chains back into DoAsk.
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

public class LetsRead : StarsMainGameScript<int>
{
    public AudioClip[] _clips;

    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;
    public ParticleSystemCleaner goodEffect;
    
    public GameObject relistenButton;
    
    public ObjectSequence question;
    /// <summary>
    /// Backing renderer of the question, faded together with the sprite of the current question
    /// child.
    /// </summary>
    public SpriteRenderer questionRnderer;
    /// <summary>
    /// Transforms moved and hidden in place of the answer with the same index, while taps arrive on
    /// answers.
    /// </summary>
    public Transform[] imageParents;
    public ObjectSequence[] corners;
    public ObjectSequence[] answers;
    
    public float moveTime = 0.7f;
    
    public int toAsk = 6;
    [SerializeField] private int asked;
    private bool canClick;
    
    private Randomizer rndQuestion;
    private Randomizer rndBadQuestion;
    private Randomizer rndCorner;
    
    private int currentQuestionIndex;
    private int correctAnswerIndex;
    
    private List<ObjectSequence> alreadyClicked;
    private Vector3[] originalAnswerPositions;

    /// <summary>
    /// Renderer of the question child shown this round, cached so GoodEffectDone fades out the same
    /// sprite DoAsk faded in.
    /// </summary>
    private SpriteRenderer questionCurrentChildRenderer;

	private SoundManager _sManager;
	private List<SoundClip> _soundClips;
	private SoundClip _goodFXSoundclip;
	private SoundClip _badFXSoundclip;
	
	/// <summary>
	/// Starting at -1 allows any question in the first round.
	/// </summary>
	private int lastQuestionIndex = -1;
	private void Start ()
    {
		SoundManager.reset();
		_sManager = SoundManager.getInstance();
		_soundClips = _sManager.addSounds( _clips, "VOICE" );
		_goodFXSoundclip = _sManager.addSound( _goodFXClip, "SFX" );
		_badFXSoundclip = _sManager.addSound( _badFXClip, "SFX" );
		relistenButton.AddComponent<MouseEventSystem>().MouseEvent += DoRelisten;
		originalAnswerPositions = new Vector3[imageParents.Length];
		for (int i = 0; i < answers.Length; i++)
		{
			answers[i].gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += (AnswerClicked);
			originalAnswerPositions[i] = imageParents[i].transform.position;
			// Parents are parked at y = -9 after their positions are saved, and DoAsk tweens them
			// back up.
			imageParents[i].transform.position = new Vector3(imageParents[i].transform.position.x,-9, imageParents[i].transform.position.z);
		}
		
		// A near-instant fade to zero hides the question before the first round fades it in.
		questionRnderer.DOFade( 0, 0.001f ).SetEase( Ease.InBack );

		rndQuestion = new Randomizer( question.children, true );
		rndBadQuestion = new Randomizer( question.children, true );
		rndCorner = new Randomizer( corners[0].children, true );
		
		DoAsk();
    }

    private void DoAsk()
    {
	    RegisterQuestion();
	    alreadyClicked = new List<ObjectSequence>();
	    // Redraws so the same question never comes twice in a row.
	    do
	    {
		    currentQuestionIndex = rndQuestion.getRandom(false);
	    } while (currentQuestionIndex == lastQuestionIndex);
	    lastQuestionIndex = currentQuestionIndex;
	    question.setCurrentChildIndex( currentQuestionIndex );
	    // Must be read after setCurrentChildIndex so it belongs to the child now shown.
	    questionCurrentChildRenderer = question.CurrentChild.GetComponent<SpriteRenderer>();
	    // Integer Random.Range excludes 3, so the correct slot is 0, 1 or 2.
	    correctAnswerIndex = Random.Range( 0, 3 );
	    int bad;
	    int badQ;
	    List<int> usedOffsets = new List<int>();
	    List<int> usedQuestionIndexes = new List<int>();
	    // Seeding with the question index keeps distractors different from it and from each other.
	    usedQuestionIndexes.Add( currentQuestionIndex );
	    usedOffsets.Add( 0 );
	    for (int i = 0; i < 3; i++)
	    {
		    if (!imageParents[i].gameObject.activeSelf)
		    {
			    imageParents[i].gameObject.SetActive( true );
		    }
		    // Each corner draws its own graphic every round, independent of the answer.
		    corners[i].setCurrentChildIndex( rndCorner.getRandom( false ) );
		    if (i == correctAnswerIndex)
		    {
			    // The correct slot shows the answer child with the same index as the question, so
			    // the answer sequence must line up with the question sequence.
			    answers[i].setCurrentChildIndex( currentQuestionIndex );
		    }
		    else
		    {
			    do
			    {
				    bad = Random.Range( 1, 3 );
			    } while (usedOffsets.Contains( bad ));
			    usedOffsets.Add( bad );
			    do
			    {
				    // Distractors are other question indices, redrawn until unused this round.
				    badQ = rndBadQuestion.getRandom( false );
			    } while (usedQuestionIndexes.Contains( badQ ));

			    usedQuestionIndexes.Add( badQ );
			    answers[i].setCurrentChildIndex( badQ );
		    }

		    imageParents[i].transform.DOMove( originalAnswerPositions[i], moveTime ).SetEase( Ease.InBack );
	    }

	    questionCurrentChildRenderer.DOFade( 1, moveTime ).SetEase( Ease.InBack );
	    // The clip plays and input opens only once the question has faded in.
	    questionRnderer.DOFade( 1, moveTime ).SetEase( Ease.InBack ).OnComplete(()=>
	    {
		    _soundClips[currentQuestionIndex].Play();
		    canClick = true;
	    } );
    }

    private void AnswerClicked(ObjectSequence target, MouseEventType type)
    {
	    if (type == MouseEventType.MouseDown && canClick && !alreadyClicked.Contains( target ))
	    {
		    int index = Array.IndexOf( answers, target );
		    if (index == correctAnswerIndex)
		    {
			    canClick = false;
			    Debug.Log( "Good click!" );
			    _goodFXSoundclip.Play();
			    RegisterAnswer( index, true );
			    for (int i = 0; i < answers.Length; i++)
			    {
				    // Hides every other slot's parent so only the chosen answer stays.
				    if (answers[i]!=target)
				    {
					    imageParents[i].gameObject.SetActive( false );
				    }
			    }
			    Instantiate( goodEffect, target.transform.position, Quaternion.identity ).ParticleSystemDone +=
				    GoodEffectDone;
		    }
		    else
		    {
			    Debug.Log( "Bad click!" );
			    _badFXSoundclip.Play();
			    RegisterAnswer( index, false );
			    // The answer's parent is hidden and the answer remembered, so it cannot be tapped
			    // again this round.
			    imageParents[index].gameObject.SetActive( false );
			    alreadyClicked.Add( target );
		    }
	    }
    }

    private void GoodEffectDone(ParticleSystemEvent target)
    {
	    asked++;
	    if (asked >= toAsk)
	    {
		    Debug.Log("END GAME GOOD!");
		    die();
	    }
	    else
	    {
		    for (int i = 0; i < answers.Length; i++)
		    {
			    // Parents drop back to y = -9 while the question fades; DoAsk runs after the fade
			    // finishes.
			    imageParents[i].transform.DOMove( new Vector3(imageParents[i].transform.position.x, -9, imageParents[i].transform.position.z), moveTime );
		    }
		    questionCurrentChildRenderer.DOFade( 0, moveTime ).SetEase( Ease.InBack );
		    questionRnderer.DOFade( 0, moveTime ).SetEase( Ease.InBack ).OnComplete( DoAsk );
	    }
    }

    private void DoRelisten(GameObject target, MouseEventType type)
    {
	    if (type == MouseEventType.MouseDown && canClick && !_sManager.IsPlaying( _soundClips[currentQuestionIndex] ))
	    {
		    _soundClips[currentQuestionIndex].Play();
	    }
    }
}
