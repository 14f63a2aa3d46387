/*
 * Runs a looping queue of enemies that advance, kick a ball and leave. Start activates five pooled
 * enemies at EnemyPosArr slots. Each EnemyKickCycle sends the front enemy to KeekPosOfEnemy and
 * shifts the rest forward, then kicks through Ball_Controller.ThrowBall. It brings a new enemy
 * from the free pool to the last slot and starts the next cycle while the kicker walks out. Every
 * object list is paired with an animator list, and the two must be added to and removed from at
 * the same indices.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PRIDALIN;

public class EnemyController : MonoBehaviour
{
	public static EnemyController Instance;

	/// <summary>
	/// Static and shared. Every wait in the cycle and the value passed to each DoAnimate call scale
	/// with it, so changing it speeds up or slows the whole cycle.
	/// </summary>
	public static float speed =2f; 
	/// <summary>
	/// Idle enemies. After Start at least one entry must remain, since every cycle takes
	/// FreeEnemyList[0] before it returns the kicker.
	/// </summary>
	public List<GameObject> FreeEnemyList = new List<GameObject> ();
	public List<GameObject> UseEnemyList = new List<GameObject> ();
	/// <summary>
	/// Enemies that have left the queue and are still walking out, oldest first.
	/// </summary>
	public List<GameObject> UseEnemyList1 = new List<GameObject> ();


	public List<Animator>FreeEnemyAnimatorList=new List<Animator>();
	public List<Animator> UseEnemyAnimatorList = new List<Animator> ();
	public List<Animator> UseEnemyAnimatorList1 = new List<Animator> ();

	public Transform[] EnemyPosArr;
	public Animator[] EnemyAnimator;

	private Animator CurrEnemyAnimator;
	private Animator InEnemyCurrentAnimator;

	public Transform KeekPosOfEnemy;
	public Transform OutPosOfEnemy;
	public Transform InPosOfEnemy;
	public PRIDALINAnimationCurve curve;

	private GameObject CurrEnemy;
	private GameObject inCurrEnemy;

	public AudioClip	SFX_FootStep;
	public AudioClip	SFX_Keek;

	private bool _isFirst = true;

	void Awake()
	{
		Instance = this;
	}

	void Start () 
	{
		for (int i = 0; i < FreeEnemyList.Count; i++) 
		{
			FreeEnemyList [i].SetActive (false);
		}

		// Takes five entries from the front of the pool, so FreeEnemyList and
		// FreeEnemyAnimatorList need at least five entries and EnemyPosArr at least five slots.
		for (int i = 0; i < 5; i++)
		{
			UseEnemyList.Add (FreeEnemyList [0]);
			UseEnemyList [i].transform.localPosition = EnemyPosArr [i].localPosition;
			UseEnemyList [i].SetActive (true);
			FreeEnemyList.RemoveAt (0);
			UseEnemyAnimatorList.Add (FreeEnemyAnimatorList [0]);
			FreeEnemyAnimatorList.RemoveAt (0);
			
		}
	}

	void Update ()
	{

	}

	public IEnumerator EnemyKickCycle()
	{
		// The front entry goes to the kick point. In the loop below, entry i+1 moves into slot i,
		// so the queue closes up by one place.
		PRIDALIN.Animation2D.DoAnimate (UseEnemyList [0].transform, KeekPosOfEnemy.localPosition, PRIDALIN.Animation2D.AnimationMode.Position, false, 0f, curve, speed);
		UseEnemyAnimatorList [0].CrossFade ("Running", 0f);

		// Loop is set before the footstep clip so the clip repeats while the queue moves. The call
		// only starts the clip if the Fx source is idle. The loop flag is cleared before the kick
		// clip replaces it.
		SoundManager._Instance.Fx_AudioSource.loop = true;
		SoundManager._Instance.PlayingFxSoundsWithoutForce(SFX_FootStep);

		for (int i = 0; i < UseEnemyList.Count - 1; i++) 
		{
			PRIDALIN.Animation2D.DoAnimate (UseEnemyList [i + 1].transform, EnemyPosArr [i].localPosition, PRIDALIN.Animation2D.AnimationMode.Position, false, 0f, curve, speed);
			UseEnemyAnimatorList [i + 1].CrossFade ("Running", 0f);
		}
			
		// With speed 2, the kick and the ball throw come 2 seconds into the cycle.
		yield return new WaitForSeconds (speed);
		for (int i = 0; i < UseEnemyList.Count; i++) 
		{
			UseEnemyAnimatorList [i].CrossFade ("FeetUpDown", 0f);
		}
		SoundManager._Instance.Fx_AudioSource.loop = false;
		SoundManager._Instance.PlayingFxSoundsWithForce (SFX_Keek);
		UseEnemyAnimatorList [0].CrossFade ("Kick", 0f);
		Ball_Controller.Instance.ThrowBall ();


		inCurrEnemy = FreeEnemyList [0];
		FreeEnemyList.RemoveAt (0);
		InEnemyCurrentAnimator = FreeEnemyAnimatorList [0];
		FreeEnemyAnimatorList.RemoveAt (0);

			InEnemyCurrentAnimator.CrossFade("Running",0f);
			inCurrEnemy.transform.localRotation = InPosOfEnemy.localRotation;
			inCurrEnemy.transform.localPosition = InPosOfEnemy.localPosition;
			inCurrEnemy.SetActive (true);
			// The newcomer is given half the time to reach slot 4. With speed 2 the coroutine
			// waits 1 more second, so the next cycle starts 3 seconds after this one began.
			PRIDALIN.Animation2D.DoAnimate (inCurrEnemy.transform, EnemyPosArr [4].localPosition, PRIDALIN.Animation2D.AnimationMode.Position, false, 0f, curve, (speed / 2f));
			UseEnemyList.Add (inCurrEnemy);
			UseEnemyAnimatorList.Add (InEnemyCurrentAnimator);

			yield return new WaitForSeconds ((speed/2f));

			inCurrEnemy.transform.localRotation = EnemyPosArr [4].localRotation;


			// The kicker leaves the queue here and goes both to the leaver list and to the end of
			// the free pool. A later cycle can therefore reuse it while it is still walking out.
			CurrEnemy = UseEnemyList [0];
			UseEnemyList1.Add (UseEnemyList [0]);
			UseEnemyList.RemoveAt (0);
			CurrEnemyAnimator = UseEnemyAnimatorList [0];
			UseEnemyAnimatorList1.Add (UseEnemyAnimatorList [0]);
			UseEnemyAnimatorList.RemoveAt (0);

			FreeEnemyAnimatorList.Add (CurrEnemyAnimator);
	
			FreeEnemyList.Add (CurrEnemy);


		// Started before the kicker walks out, so consecutive cycles overlap. With speed 2, this
		// coroutine waits 4 seconds for the walk-out while a new cycle begins every 3.
		StartCoroutine (EnemyKickCycle());
		CurrEnemyAnimator.CrossFade("Running",0f);
		CurrEnemy.transform.localRotation = OutPosOfEnemy.localRotation;

		PRIDALIN.Animation2D.DoAnimate (CurrEnemy.transform, OutPosOfEnemy.localPosition, PRIDALIN.Animation2D.AnimationMode.Position, false, 0f, curve, speed*2f);

		yield return new WaitForSeconds (speed*2);

		// UseEnemyList1 keeps leavers in order. Because cycles overlap, the oldest is hidden
		// first, unless a later cycle has already put it back in the queue.
		if (!UseEnemyList.Contains (UseEnemyList1 [0]))
			UseEnemyList1[0].SetActive (false);
		UseEnemyList1.RemoveAt (0);
	}

	private IEnumerator EnemyRunForKeek()
	{
		
		CurrEnemy = UseEnemyList[0];
		UseEnemyList .RemoveAt(0);
		CurrEnemyAnimator = UseEnemyAnimatorList[0];
		UseEnemyAnimatorList.RemoveAt(0);
		PRIDALIN.Animation2D.DoAnimate (CurrEnemy.transform, KeekPosOfEnemy.localPosition, PRIDALIN.Animation2D.AnimationMode.Position, false, 0f, curve, speed);
		CurrEnemyAnimator.CrossFade ("Running", 0f);

		for (int i = 0; i < UseEnemyList.Count; i++) 
		{
			PRIDALIN.Animation2D.DoAnimate (UseEnemyList [i].transform, EnemyPosArr [i].localPosition, PRIDALIN.Animation2D.AnimationMode.Position, false, 0f, curve, speed);
			UseEnemyAnimatorList[i].CrossFade ("Running", 0f);
		}

		yield return new WaitForSeconds (speed);
		for (int i = 0; i < UseEnemyList.Count; i++) 
		{
			UseEnemyAnimatorList[i].CrossFade ("FeetUpDown", 0f);
		}
		CurrEnemyAnimator.CrossFade ("Kick", 0f);
		Ball_Controller.Instance.ThrowBall ();


		inCurrEnemy = FreeEnemyList [0];
		FreeEnemyList.RemoveAt (0);
		InEnemyCurrentAnimator = FreeEnemyAnimatorList [0];
		FreeEnemyAnimatorList.RemoveAt (0);

		InEnemyCurrentAnimator.CrossFade("Running",0f);
		inCurrEnemy.transform.localRotation = InPosOfEnemy.localRotation;
		inCurrEnemy.transform.localPosition = InPosOfEnemy.localPosition;
		inCurrEnemy.SetActive (true);
		PRIDALIN.Animation2D.DoAnimate (inCurrEnemy.transform, EnemyPosArr [4].localPosition, PRIDALIN.Animation2D.AnimationMode.Position, false, 0f, curve, speed*2);
		UseEnemyList.Add (inCurrEnemy);
		UseEnemyAnimatorList.Add (InEnemyCurrentAnimator);
		yield return new WaitForSeconds (speed / 2f);
		CurrEnemyAnimator.CrossFade("Running",0f);
		CurrEnemy.transform.localRotation = OutPosOfEnemy.localRotation;

		PRIDALIN.Animation2D.DoAnimate (CurrEnemy.transform, OutPosOfEnemy.localPosition, PRIDALIN.Animation2D.AnimationMode.Position, false, 0f, curve, speed);
		yield return new WaitForSeconds (speed*2);
		inCurrEnemy.transform.localRotation = EnemyPosArr [4].localRotation;

		FreeEnemyList.Add (CurrEnemy);
		CurrEnemy.SetActive (false);
		FreeEnemyAnimatorList.Add (CurrEnemyAnimator);
		StartCoroutine (EnemyRunForKeek());
	}

	IEnumerator PlayFeetUpDownAnimation()
	{
		yield return new WaitForSeconds (speed);
		for (int i = 0; i < UseEnemyList.Count; i++) 
		{
			UseEnemyAnimatorList[i].CrossFade ("FeetUpDown", 0f);
		}
		CurrEnemyAnimator.CrossFade ("Kick", 0f);
		Ball_Controller.Instance.ThrowBall ();
		yield return new WaitForSeconds (speed/2f);
		CurrEnemyAnimator.CrossFade("Running",0f);
		CurrEnemy.transform.localRotation = OutPosOfEnemy.localRotation;


		PRIDALIN.Animation2D.DoAnimate (CurrEnemy.transform, OutPosOfEnemy.localPosition, PRIDALIN.Animation2D.AnimationMode.Position, false, 0f, curve, speed * 2f);
		yield return new WaitForSeconds (speed * 2);
		inCurrEnemy.transform.localRotation = EnemyPosArr [4].localRotation;
		FreeEnemyList.Add (CurrEnemy);
		CurrEnemy.SetActive (false);
		FreeEnemyAnimatorList.Add (CurrEnemyAnimator);
	}
  	
	IEnumerator EnterNewEnemyInGround()
	{
		yield return null;
	}

	IEnumerator OutEnemyFromGround()
	{
		yield return null;

		CurrEnemyAnimator.CrossFade("Running",0f);
		CurrEnemy.transform.localRotation = OutPosOfEnemy.localRotation;


		PRIDALIN.Animation2D.DoAnimate (UseEnemyList1[0].transform, OutPosOfEnemy.localPosition, PRIDALIN.Animation2D.AnimationMode.Position, false, 0f, curve, speed * 1.5f);
		yield return new WaitForSeconds (speed * 2);
		inCurrEnemy.transform.localRotation = EnemyPosArr [4].localRotation;

		CurrEnemy.SetActive (false);
	}
}
