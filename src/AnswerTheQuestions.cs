/*
 * Runs a two-choice listening quiz. Each round a random question picture slides in from the side
 * and its voice clip plays. The player then taps one of two answer pictures that rise from below.
 * Start registers sounds, hooks the mouse handlers and parks every piece off screen. DoAsk sets up
 * and animates a round, and AnswerClicked scores taps. GoodEffectDone counts the round, then
 * either ends the game or parks the pieces again and chains back into DoAsk. The canClick flag is
 * set only once the question is in place, and it gates both answering and replaying.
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

public class AnswerTheQuestions : StarsMainGameScript<int>
{
    public AudioClip[] _clips;

    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;
    public ParticleSystemCleaner goodEffect;
    
    public GameObject relistenButton;
    
    public ObjectSequence question;
    public ObjectSequence[] answers;
    
    public float moveTime = 0.7f;
    
    /// <summary>
    /// Number of correctly answered rounds before die() is called; asked counts those rounds.
    /// </summary>
    public int toAsk = 7;
    [SerializeField] private int asked;
    private bool canClick;

    private Randomizer rndQuestion;
    
    private int currentQuestionIndex;
    private int correctAnswerIndex;
    
    /// <summary>
    /// Wrong answers tapped in the current round; DoAsk starts a fresh list so earlier rounds do
    /// not block taps.
    /// </summary>
    private List<ObjectSequence> alreadyClicked;
    private Vector3[] originalAnswerPositions;
    private Vector3 originalQuestionPosition;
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
		originalAnswerPositions = new Vector3[answers.Length];
		for (int i = 0; i < answers.Length; i++)
		{
			answers[i].gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += (AnswerClicked);
			originalAnswerPositions[i] = answers[i].transform.position;
			// Answers are parked at y = -9 so DoAsk can tween them up. Positions must be saved
			// first, or the parked spot would become the tween target.
			answers[i].transform.position = new Vector3(answers[i].transform.position.x,-9, answers[i].transform.position.z);
		}

		originalQuestionPosition = question.transform.position;
		// The question parks at x = 18 and slides back to its saved position the same way.
		question.transform.position = new Vector3(18, question.transform.position.y, question.transform.position.z);

		rndQuestion = new Randomizer(question.children, true);

		DoAsk();
    }

    private void DoAsk()
    {
	    RegisterQuestion();
	    alreadyClicked = new List<ObjectSequence>();
	    currentQuestionIndex = rndQuestion.getRandom( false);
	    question.setCurrentChildIndex( currentQuestionIndex );
	    // Integer Random.Range excludes the upper bound, so this picks slot 0 or 1; only the first
	    // two answers are used.
	    correctAnswerIndex = Random.Range( 0, 2 );
	    for (int i = 0; i < 2; i++)
	    {
		    if (!answers[i].gameObject.activeSelf)
		    {
			    answers[i].gameObject.SetActive( true );
		    }

		    // Answer children come in pairs per question: 2q is right and 2q+1 is wrong. For
		    // example, question 3 shows child 6 in the correct slot and child 7 in the other.
		    if (i == correctAnswerIndex)
		    {
			    answers[i].setCurrentChildIndex( 2 * currentQuestionIndex );
		    }
		    else
		    {
			    answers[i].setCurrentChildIndex( 2 * currentQuestionIndex + 1 );
		    }

		    answers[i].transform.DOMove( originalAnswerPositions[i], moveTime ).SetEase( Ease.InBack );
	    }
	    // Input opens only after the question finishes sliding in and its voice clip starts, so
	    // taps during the animation are ignored.
	    question.transform.DOMove( originalQuestionPosition, moveTime ).SetEase( Ease.InBack ).OnComplete(()=>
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
			    // Clearing canClick first blocks further taps and replays until the next round's
			    // intro completes.
			    canClick = false;
			    Debug.Log( "Good click!" );
			    _goodFXSoundclip.Play();
			    RegisterAnswer( index, true );
			    // Picks the other of the two slots: index 0 hides slot 1, and anything else hides
			    // slot 0.
			    int unActive = Array.IndexOf( answers, target ) == 0 ? 1 : 0;
			    answers[unActive].gameObject.SetActive( false );
			    // Progress waits for the particle effect to report completion, not for the tap
			    // itself.
			    Instantiate( goodEffect, target.transform.position, Quaternion.identity ).ParticleSystemDone +=
				    GoodEffectDone;
		    }
		    else
		    {
			    Debug.Log( "Bad click!" );
			    _badFXSoundclip.Play();
			    RegisterAnswer( index, false );
			    // A wrong answer is hidden and remembered, which with two slots leaves only the
			    // correct one to tap.
			    target.gameObject.SetActive( false );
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
			    // Answers drop back to y = -9 while the question slides out; DoAsk runs only after
			    // the question tween completes.
			    answers[i].transform.DOMove( new Vector3(answers[i].transform.position.x, -9, answers[i].transform.position.z), moveTime );
		    }
		    question.transform.DOMove( new Vector3(18, question.transform.position.y, question.transform.position.z) , moveTime).SetEase( Ease.InBack ).OnComplete( DoAsk );
	    }
    }
    
    private void DoRelisten(GameObject target, MouseEventType type)
    {
	    // Replay is refused while the clip is already playing or while input is locked between
	    // rounds.
	    if (type == MouseEventType.MouseDown && canClick && !_sManager.IsPlaying( _soundClips[currentQuestionIndex] ))
	    {
		    _soundClips[currentQuestionIndex].Play();
	    }
    }
}
