/*
 * Keeps the score as a static and exposes the latest instance through Instance. IncreaseScore adds
 * maxScoreCount, capped at 25, and shows a pooled popup at a position picked by
 * Ball_Controller.rndPos. It also lowers EnemyController.speed whenever the throw count is a
 * multiple of 5. HideDisplayObject hides one display object per call. Once no PointCountArr entry
 * is 0, it saves a higher best under HS1 and opens the failed popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreManager : MonoBehaviour 
{
	public static ScoreManager Instance;
	public static int Score ;
	public static int maxScoreCount;
	public TextMesh txtScoreDisplay;

	public int [] PointCountArr;
	public GameObject[] DisplayObject;
	public ParticleSystem [] DisplayParticle;
	int rndpos;
	public Transform [] textposition;
	public static int Hscore;

	public TextMesh hScore_text;
	public TextMesh UScore_text;

	public List<TextMesh> FreeMoveScoreList = new List<TextMesh>();
	public List<TextMesh> UseMoveScoreList = new List<TextMesh>();
	void Awake () 
	{
		Instance=this;
		Hscore=0;
	}

	void Start () 
	{
		Score = 0;
		txtScoreDisplay.text = "0";
	}

	public void IncreaseScore()
	{
		rndpos=Ball_Controller.Instance.rndPos;
		Debug.Log("MAxScore"+ maxScoreCount);
		// The cap is written back to the static, so e.g. 30 becomes 25 for later calls too.
		if(maxScoreCount>=25)
		{
			maxScoreCount=25;
		}
		Score += maxScoreCount;
		txtScoreDisplay.text = Score.ToString();

		// Takes the first pooled popup out of the free list until ScoreCountMove returns it; throws
		// if the free list is empty.
		FreeMoveScoreList[0].text="+"+maxScoreCount.ToString();

		FreeMoveScoreList[0].transform.localPosition=textposition[rndpos].localPosition;

		FreeMoveScoreList[0].gameObject.SetActive(true);
		FreeMoveScoreList.RemoveAt(0);

		// Speed 1.2 drops by 0.1 to 1.1, 0.8 drops by 0.05 to 0.75, and anything at or below 0.5
		// is set to 0.5. This runs on every call while the count is a multiple of 5, including 0.
		if(Ball_Controller.NoOfThrowBall%5==0)
		{
			if(EnemyController.speed>1)
			{
				EnemyController.speed-=0.1f;
			}
			else if(EnemyController.speed<=1 && EnemyController.speed>0.5f)
			{
				EnemyController.speed-=0.05f;
			}
			else
			{
				EnemyController.speed=0.5f;
			}
		}
	}
	
	public void HideDisplayObject()
	{
		bool _isOver=true;
		// Only the first entry still at 0 is marked 1 and hidden, so each call uses up one slot.
		for(int i=0;i<PointCountArr.Length;i++)
		{
			if(PointCountArr[i]==0)
			{
				PointCountArr[i]=1;
				DisplayObject[i].SetActive(false);
				DisplayParticle[i].Play();
				break;
			}
			else if(PointCountArr[i]==0)
			{
				_isOver=false;
				break;
			}
		}

		for(int i=0;i<PointCountArr.Length;i++)
		{
			if(PointCountArr[i]==0)
			{
				_isOver=false;
				break;
			}
		}

		Debug.Log("_isOver"+_isOver);
		if(_isOver)
		{
			Debug.Log("Game Over"+PlayerPrefs.GetInt("HS1"));
			Debug.Log("Score"+Score);
			if(Score>PlayerPrefs.GetInt("HS1"))
			{
				PlayerPrefs.SetInt("HS1",Score);
				Debug.Log("AAAAAAAAAAAAAA");
			}
			Debug.Log("Added"+PlayerPrefs.GetInt("HS1"));
			UScore_text.text=Score.ToString();
			hScore_text.text=PlayerPrefs.GetInt("HS1").ToString();
			StartCoroutine(UIManager.instance.FailedPopupOpen());
		}

	}

	void Update () 
	{
	
	}
}
