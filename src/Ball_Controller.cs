/*
 * Keeps a pool of balls in two lists: BallList holds idle balls and UseBallList holds balls in
 * flight. ThrowBall moves a random idle ball into the in-flight list and activates it at BallPos.
 * Activation lets the ball's own enable handler read rndPos and launch itself. Ball_Throw later
 * hands the ball back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ball_Controller : MonoBehaviour
{
	public static Ball_Controller Instance=null;
	public Transform BallPos;
	public Transform BallOutOfGround;
	public List<GameObject> BallList = new List<GameObject>();
	public List<GameObject> UseBallList = new List<GameObject>();
	public Transform[] BallOutPos;
	public Transform[] BallHitPosArr;
	public int rndPos;
	public static int NoOfThrowBall;
	private GameObject CurrBall;
	public AudioClip[] Vocal_MissApreciation;
	public AudioClip[] Vocal_heatAppreciation;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		for (int i = 0; i < BallList.Count; i++) 
		{
		BallList [i].SetActive (false);
		}
	}

	public void ThrowBall()
	{
		NoOfThrowBall = NoOfThrowBall + 1;

		// Integer Random.Range excludes its upper bound, so rndPos is 0, 1 or 2. It must be set
		// before SetActive below, because activation reads it.
		rndPos = UnityEngine.Random.Range (0,3);
		CurrBall = BallList [UnityEngine.Random.Range (0, BallList.Count)];

		UseBallList.Add (CurrBall);
		BallList.Remove (CurrBall);
		CurrBall.transform.localPosition = BallPos.localPosition;
		CurrBall.SetActive (true);
		Physics.gravity = new Vector3 (0f, -0.3f,0F);
	}

	IEnumerator StoreInList()
	{
		yield return new WaitForSeconds (3);

		CurrBall.transform.GetComponent<Rigidbody> ().useGravity = false;
		UseBallList [0].transform.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		BallList.Add (UseBallList [0]);
		CurrBall.SetActive (false);
		UseBallList.RemoveAt (0);
	}

	void Update () 
	{
		
	}

}
