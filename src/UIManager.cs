/*
 * Controls the in-game pause and level-failed popups and the timeScale that goes with them. Escape
 * pauses when neither popup is up and _is123Go is set, resumes when paused, and goes home after
 * game over. Pausing and resuming each stop running coroutines before sliding PausePopup down or
 * up 2 units per frame. Losing focus while the game runs pauses at once, with no animation.
 * FailedPopupOpen, started by ScoreManager, freezes time, slides its popup in and then requests an
 * interstitial ad.
 */
using UnityEngine;
using System.Collections;
using AIS;

public class UIManager : MonoBehaviour {

	public static UIManager instance;
	
	public Transform PausePopup;
	public Transform OpenPos;
	public Transform ClosePos;
	public Transform LevelFailedPopup;
	public GameObject TransprentBg;
	
	public TextMesh txtGO;
	
	public Texture2D[] vocalTex;
	public Texture2D[] BGMatTex;
	public Material matVocal;
	public Material matBG;

	public AISAnimationCurve curve;
	
	public AudioClip Vocal_Go123;
	
	public GameObject transparent1;
	
	private bool _isPause;
	private bool _isGameOver;
	public bool _is123Go;
	void Awake()
	{
		instance=this;
	}
	void Start () 
	{
		ChangeTextures();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Order matters: a paused game resumes even if it is also over, and game over reaches
			// Home only when the game isn't paused.
			if(!_isPause && !_isGameOver && _is123Go)
			{
				//Open Pasue Popup
				_isPause=true;
				Action_PauseButton();
			}
			else if(_isPause)
			{
				Action_ResumeButton();
				_isPause=false;
			}
			else if(_isGameOver)
			{
				Action_Home();
			}
		}
	}

	public void Action_PauseButton()
	{
		SoundManager._Instance.ButtonClickSound();
		// This stops a PauseClosePopup that is still running, so two slides never move the popup
		// at once.
		StopAllCoroutines();
		StartCoroutine(PausePopupOpen());
		TransprentBg.gameObject.SetActive(true);
		
		Time.timeScale=0;

	}
	
	IEnumerator PausePopupOpen()
	{
		// The step is per frame and ignores timeScale, so it still runs while time is frozen. E.g.
		// from a world y of 10 it takes six steps, ending at -2, before snapping to the local
		// origin.
		while(PausePopup.transform.position.y>=0)
		{
			PausePopup.position=new Vector3(PausePopup.position.x,PausePopup.position.y-2,PausePopup.position.z);
			yield return new WaitForEndOfFrame();
		}
		
		PausePopup.localPosition=new Vector3(0,0,0);
	}
	
	IEnumerator PauseClosePopup()
	{
		while(PausePopup.transform.position.y<=20)
		{
			PausePopup.position=new Vector3(PausePopup.position.x,PausePopup.position.y+2,PausePopup.position.z);
			yield return new WaitForEndOfFrame();
		}
		
		PausePopup.localPosition=new Vector3(0,10,0);
		TransprentBg.gameObject.SetActive(false);
		// timeScale returns to 1 only after the popup has fully left the screen.
		Time.timeScale=1;
	}
	
	
	
	void two()
	{
		txtGO.text="2";
	}
	//Resume Button
	public void Action_ResumeButton()
	{
		StopAllCoroutines();
		StartCoroutine(PauseClosePopup());
		SoundManager._Instance.ButtonClickSound();
	}
	//Sound
	public void Action_BGSound()
	{
		SoundManager._Instance.Action_SoundBG();
		ChangeTextures();
	}
	public void Action_VocalSound()
	{
		SoundManager._Instance.Action_SoundMain();
		ChangeTextures();
	}
	//Home
	public void Action_Home()
	{		
		SoundManager._Instance.ButtonClickSound();
		Time.timeScale = 1;
		Application.LoadLevel(1);
	}

	IEnumerator GO321()
	{
		
		SoundManager._Instance.PlayVocalForceWithoutForce(Vocal_Go123);
		txtGO.gameObject.SetActive(true);
		txtGO.text="3";
		yield return new WaitForSeconds(0.6f);
		txtGO.text="2";
		yield return new WaitForSeconds(0.8f);
		txtGO.text="1";
		yield return new WaitForSeconds(0.8f);
		txtGO.text="go!!";
		
		yield return new WaitForSeconds(1f);
		
		txtGO.gameObject.SetActive(false);
		
		Time.timeScale=1;
		
		
	}
	
	/// <summary>
	/// Only a running game (timeScale 1) is paused, so a game already frozen by the pause or failed
	/// popup is left as it is.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		Debug.Log("Pause Status" + pauseStatus);		
		if(pauseStatus && Time.timeScale==1)
		{
			PausePopup.localPosition=new Vector3(0,0,0);
			TransprentBg.gameObject.SetActive(true);
			Time.timeScale=0;
			_isPause=true;
		}
		
	}
	
	
	public IEnumerator FailedPopupOpen()
	{
		_isGameOver=true;
		transparent1.SetActive(true);
		
		// Freezes time while the popup slides 0.5 units per frame; the wait afterwards is in real
		// time, since scaled time does not pass while timeScale is 0.
		Time.timeScale=0;
		while(LevelFailedPopup.transform.position.y>=0)
		{
			LevelFailedPopup.position=new Vector3(LevelFailedPopup.position.x,LevelFailedPopup.position.y-0.5f,LevelFailedPopup.position.z);
			yield return new WaitForEndOfFrame();
		}
		
		LevelFailedPopup.localPosition=new Vector3(0,0,0);

		yield return new WaitForSecondsRealtime(0.5f);
		
		AISInterstitialAd.Instance.ShowAISInterstitial();
	}
	
	
	
	public IEnumerator FailedPopupClose()
	{
		SoundManager._Instance.ButtonClickSound();
		
		transparent1.SetActive(false);
		
		// This slides up 0.5 units per frame, and timeScale is restored only after the loop ends.
		while(LevelFailedPopup.transform.position.y<=20)
		{
			LevelFailedPopup.position=new Vector3(LevelFailedPopup.position.x,LevelFailedPopup.position.y+0.5f,LevelFailedPopup.position.z);
			yield return new WaitForEndOfFrame();
		}
		
		LevelFailedPopup.localPosition=new Vector3(0,10,0);
		
		Time.timeScale=1;
	}
	//Again
	public void Action_Replay()
	{
		SoundManager._Instance.ButtonClickSound();
		Time.timeScale=1;
		Application.LoadLevel(2);
	}
	
	void ChangeTextures()
	{
		Debug.Log("Change Textures" + SoundManager._Instance.soundBG +SoundManager._Instance.soundAll);
		// Here a setting of 0 picks the first texture and any other value the second.
		if(SoundManager._Instance.soundBG==0)
		{
			matBG.mainTexture=BGMatTex[0];
		}
		else
		{
			matBG.mainTexture=BGMatTex[1];
		}
		if(SoundManager._Instance.soundAll==0)
		{
			matVocal.mainTexture=vocalTex[0];
		}
		else
		{
			matVocal.mainTexture=vocalTex[1];
		}
	}
}
