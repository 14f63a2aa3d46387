/*
 * Controls the player character from device tilt after a starting countdown. Start switches and
 * plays the background clip. GO321 counts 3-2-1-go, and only afterwards starts the enemy kick
 * cycle and the Refree loop and shows the pause button. LateUpdate maps tilt to a left, middle or
 * right stance. A trigger contact plays the hit animation for the current stance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PRIDALIN;

public class MainPlayerController : MonoBehaviour
{
	
	private float accX;
	private float accY;
	private float accZ;

	public bool _isRight;
	public bool _isLeft;
	public bool _isMiddle;

	public Animator MainPlayerAnimartor;

	public Transform MainPlayer;
	public Transform LeftRotation;
	public Transform RightRotation;
	public Transform MiddleRotation;

	public PRIDALINAnimationCurve curve;

	public TextMesh txtGO;

	public EnemyController EnmCont;
	public RefreeController RefCont;

	public AudioClip Vocal_Go123;
    public GameObject pauseBtn;

    void Awake()
	{
		
	}

	void Start () 
	{
        SoundManager._Instance.BG_AudioSource.clip = SoundManager._Instance.LevelScreen_Clip;
        SoundManager._Instance.BackGroudMusic();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        pauseBtn.SetActive(false);
        StartCoroutine (GO321());
	}
		
	IEnumerator GO321()
	{
      // With the waits below, "go!!" shows 3.4 seconds after start (1 + 0.6 + 0.8 + 1), and the
      // game begins 1 second later.
      yield return new WaitForSeconds (1f);
      SoundManager._Instance.PlayVocalForceWithoutForce (Vocal_Go123);
		txtGO.gameObject.SetActive (true);
		txtGO.text = "3";
		yield return new WaitForSeconds (0.6f);
		txtGO.text = "2";
		yield return new WaitForSeconds (0.8f);
		txtGO.text = "1";
		yield return new WaitForSeconds (1f);
		txtGO.text = "go!!";
		yield return new WaitForSeconds (1f);
		UIManager.instance._is123Go = true;
		txtGO.gameObject.SetActive (false);
		StartCoroutine (EnmCont.EnemyKickCycle());
		StartCoroutine (RefCont.PlayRefreeAnimation());
        pauseBtn.SetActive(true);
    }

	void Update () 
	{
		accX = Input.acceleration.x;
	}

	void LateUpdate ()
	{
		// Tilt above 0.25 selects right and below -0.25 selects left; anything in between selects
		// middle, so x = 0.1 plays MiddleLoop. The flags make each cross-fade run once per change
		// rather than every frame.
		if (Input.acceleration.x > 0.25f) 
		{
			if (!_isRight) 
			{
				MainPlayerAnimartor.CrossFade ("RightSide", 0.2f);
				_isRight = true;
				_isLeft = false;
				_isMiddle = false;
			}
		}
		else if (Input.acceleration.x < -0.25f)
		{
			if (!_isLeft)
			{
				MainPlayerAnimartor.CrossFade ("LeftSide", 0.2f);
				_isRight = false;
				_isLeft = true;
				_isMiddle = false;
			}
		}		
		else if( !_isMiddle )
		{
			MainPlayerAnimartor.CrossFade ("MiddleLoop", 0.2f);
			_isRight = false;
			_isLeft = false;
			_isMiddle = true;
		}
	}

	void PrintLog()
	{		
	}

	void OnTriggerEnter(Collider cldr)
	{
		Debug.Log ("Collide Ball" + cldr.name);
		// Falls back to the middle hit when neither side flag is set, which also covers contacts
		// before LateUpdate has first run.
		if (_isRight)
		{
			MainPlayerAnimartor.CrossFade ("RightHit", 0.1f);
			Debug.Log ("Right Hit");
		} 
		else if (_isLeft) 
		{
			MainPlayerAnimartor.CrossFade ("LeftHit", 0.1f);
			Debug.Log ("Left Hit");
		} 
		else 
		{
			MainPlayerAnimartor.CrossFade("MiddleHit", 0.1f);
			Debug.Log ("Middle Hit");
		}
	}

}
