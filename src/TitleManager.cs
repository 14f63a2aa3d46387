/*
 * Runs the title scene. Start hides UI, plays the main-screen music, freezes the net Animator and
 * tweens the camera over 4 seconds. Two coroutines follow: after 2 seconds one refreshes the sound
 * textures and plays the net animation, and after 8 seconds in all the other may show a promotion
 * and reveals UI. The selected language decides which TitleArray entry is visible, at start and on
 * each languageChanged while enabled. The play button disables itself and loads scene 2 half a
 * second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AIS;
using AIS.Promotion;

public class TitleManager : MonoBehaviour {

	public static TitleManager instance;

	public GameObject TitleGo;

	public GameObject FullCollider;

	public GameObject playbtn;

	public GameObject moreBtn;

	public ParticleSystem PlayParticle;

	public Texture2D[] vocalTex;
	public Texture2D[] BGMatTex;

	public Material matVocal;
	public Material matBG;

	public Camera cam;

	public AISAnimationCurve curve;

	public Animator NetAnimation;

	public GameObject UI;

	public AudioClip Vocal_Title;
	public Transform pl;
	public Transform mor;
	public Transform vcl;
	public Transform bg;
	public Transform mlt;
	public Transform sp;

	public Transform[] RefTrans;

	public Transform[] BtnTrans;

	
	void Start () 
	{
		UI.SetActive(false);
		SoundManager._Instance.BG_AudioSource.clip=SoundManager._Instance.MainScreen_Clip;
		SoundManager._Instance.BG_AudioSource.Play();
		// Speed 0 holds the Animator still until StartNetAnimation sets it to 1 at the two-second
		// mark.
		NetAnimation.speed=0;

		Animation2D.DoAnimate(cam.transform,new Vector3(0.04f,-0.15f,-0.20f),Animation2D.AnimationMode.Position,false,0,curve,
		                      4,new Vector3(1,1,1));

		Animation2D.DoAnimate(cam.transform,new Vector3(0f,0f,0f),Animation2D.AnimationMode.EulerAngles,false,0,curve,
		                      4,new Vector3(1,1,1));
		StartCoroutine(StartNetAnimation());
		StartCoroutine(PlayTitleVocal());
								playbtn.GetComponent<BoxCollider>().enabled=true;

		TitleFun();
	}
	IEnumerator StartNetAnimation()
	{
		yield return new WaitForSeconds(2f);
		ChangeTextures();
		NetAnimation.speed=1;
		// A transition time of 0 jumps straight into the state instead of blending.
		NetAnimation.CrossFade("Take 001 0",0f);
	}
	IEnumerator PlayTitleVocal()
	{
		yield return new WaitForSeconds(4f);
		SoundManager._Instance.PlayVocalForceWithoutForce(Vocal_Title);
		
		yield return new WaitForSeconds(4f);
		
		// The promotion is skipped once the ad-removal product is owned.
		if(!AISInAppManager.Instance.IsBought("com.eltetix.kidsheadsoccer.ads"))
		{
			Debug.Log("Show Home Alert");
			AISPromotion.Instance.AtGameStart();
		}
		UI.SetActive(true);
	}
	
	public void Action_PlayButton()
	{
		AISExitPopupInteraction.HomeViewEnded();
		// With the collider off, a second press can't start another load during the 0.5 second
		// delay.
		playbtn.GetComponent<BoxCollider>().enabled=false;
		StartCoroutine(PlayLate());
		SoundManager._Instance.ButtonClickSound();
	}
	IEnumerator PlayLate()
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(2);
	}
	
	public void Action_Loclization()
	{
		AIS.AISMultiLanguageMenu.Instance.Show();
		SoundManager._Instance.ButtonClickSound();
	}
	
	public void Action_Shop()
	{	
	}
	
	public void Action_BG()
	{
		SoundManager._Instance.Action_SoundBG();
		ChangeTextures();
	}
	public void Action_Vocal()
	{
		SoundManager._Instance.Action_SoundMain();
		ChangeTextures();
	}
	public void Action_Title()
	{
		SoundManager._Instance.PlayVocalForceWithoutForce(Vocal_Title);
	}

	void OnEnable()
	{
		// This is subscribed here and removed in OnDisable, so a disabled title stops receiving
		// language changes.
		AIS.AISLocalizationController.Instance.languageChanged+=TitleFun;
		AIS.AISMultiLanguageMenu.Instance.SetScaleFactor(1.2f);
	}
	void OnDisable()
	{
		AIS.AISLocalizationController.Instance.languageChanged-=TitleFun;
	}
	
	private string SysLang;
	public GameObject[] TitleArray;
	private bool _isShopOpen;
	private Ray ray;
	private RaycastHit rayhit;
	void TitleFun()
	{
		SysLang=AIS.AISLocalizationController.GetSelectedLanguage.ToString();
		Debug.Log("Lang"+SysLang);
		// Maps the language name to a TitleArray index, e.g. "German" shows entry 5. Any name not
		// listed falls back to 3, the same as English, so TitleArray needs at least 10 entries.
		switch(SysLang)
		{
		case "Arabic":
			ChangeTitle(0);
			break;
		case "Chinese":
			ChangeTitle(1);
			break;
		case "Dutch":
			ChangeTitle(2);
			break;
		case "English":
			ChangeTitle(3);
			break;
		case "French":
			ChangeTitle(4);
			break;
		case "German":
			ChangeTitle(5);
			break;
		case "Japanese":
			ChangeTitle(6);
			break;
		case "Korean":
			ChangeTitle(7);
			break;
		case "Russian":
			ChangeTitle(8);
			break;
		case "Spanish":
			ChangeTitle(9);
			break;
		default:
			ChangeTitle(3);
			break;
		
		}
	}

	public void ChangeTextures()
	{
		

		Debug.Log("Change Textures"+SoundManager._Instance.soundBG+SoundManager._Instance.soundAll);
		// A setting of 1 picks the first texture and any other value the second, for both buttons.
		if(SoundManager._Instance.soundBG==1)
		{
			matBG.mainTexture=BGMatTex[0];
		}
		else
		{
			matBG.mainTexture=BGMatTex[1];
		}
		if(SoundManager._Instance.soundAll==1)
		{
			matVocal.mainTexture=vocalTex[0];
		}
		else
		{
			matVocal.mainTexture=vocalTex[1];
		}
	}
	private void ChangeTextures_SoundBtn()
	{
		Debug.Log("Change Textures"+SoundManager._Instance.soundBG+SoundManager._Instance.soundAll);
		
		if(SoundManager._Instance.soundBG==1)
		{
			matBG.mainTexture=BGMatTex[0];
		}
		else
		{
			matBG.mainTexture=BGMatTex[1];
		}

	}
		private void ChangeTextures_VocalBtn()
	{
		if(SoundManager._Instance.soundAll==1)
		{
			matVocal.mainTexture=vocalTex[0];
		}
		else
		{
			matVocal.mainTexture=vocalTex[1];
		}

	}
	void ChangeTitle(int no)
	{
		Debug.Log("NO"+no);
		// Every title is hidden first so exactly one stays active, and no must be below
		// TitleArray.Length.
		for(int i=0;i<TitleArray.Length;i++)
		{
			TitleArray[i].SetActive(false);
		}
		TitleArray[no].SetActive(true);
	}
}
