/*
 * Drives one thrown ball from activation to return. On enable it pushes the ball toward the hit
 * point picked by rndPos. A trigger on "Head" either adds score or resets the streak, depending on
 * the tag, then fades the ball and bounces it away. A trigger on "BoxCollider" counts a miss. Both
 * paths end in BallStoreInList, which returns the ball to Ball_Controller's idle list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ball_Throw : MonoBehaviour 
{
	
	private int rnd;
	/// <summary>
	/// Static, so hits and misses are counted across all balls. Every second one plays an
	/// appreciation clip, and the counter restarts at zero.
	/// </summary>
	private static int HeatCount;
	private static int MissCount=0;
	void Start () 
	{
		
	}

	void Update () 
	{
		
	}

	void OnEnable()
	{
		// Cached because another throw can overwrite rndPos before this ball's bounce-back uses
		// it.
		rnd = Ball_Controller.Instance.rndPos;

		gameObject.GetComponent<Rigidbody> ().AddForce(Ball_Controller.Instance.BallHitPosArr[ Ball_Controller.Instance.rndPos ].localPosition * 12);
		gameObject.GetComponent<Rigidbody> ().useGravity=true;
		gameObject.GetComponent<Collider> ().enabled = true;
		gameObject.GetComponent<Renderer> ().material.color = new Color (1, 1, 1, 1);
	}

	void OnDesable()
	{
		
	}

	void OnTriggerEnter(Collider cldr)
	{
		Debug.Log ("Collide Object Name" + cldr.name);
		if (cldr.name == "Head")
		{
			StartCoroutine (ToAlpha());
			SoundManager._Instance.PlayHeatSound();
			Debug.Log ("Object Collide With Head");
			// Disabling the collider stops further trigger hits during the fade. Zeroing velocity
			// makes the bounce-back force start from rest.
			gameObject.GetComponent<Collider> ().enabled = false;
			gameObject.GetComponent<Rigidbody> ().velocity = Vector3.zero;

            if (gameObject.CompareTag("Ball"))
            {
                ScoreManager.maxScoreCount += 5;
                gameObject.GetComponent<Rigidbody>().AddForce(-Ball_Controller.Instance.BallOutPos[rnd].localPosition * 12);
				HeatCount++;
				if (HeatCount == 2) {
					// Random.Range(0,6) picks index 0 to 5, so Vocal_heatAppreciation needs at
					// least six clips; the miss list below needs five.
					SoundManager._Instance.PlayVocalForceWithoutForce (Ball_Controller.Instance.Vocal_heatAppreciation[Random.Range(0,6)]);
					HeatCount = 0;
				}
                ScoreManager.Instance.IncreaseScore();
            }
            else if (gameObject.CompareTag("Shoe"))
            {
                ScoreManager.maxScoreCount = 0;
                gameObject.GetComponent<Rigidbody>().AddForce(Ball_Controller.Instance.BallOutOfGround.localPosition * 8);
				ScoreManager.Instance.HideDisplayObject ();
			}
		}
		else if (cldr.name == "BoxCollider") {
			
			Invoke ("BallStoreInList", 0.5f);
			SoundManager._Instance.BallMissedByPlayer ();
			if (gameObject.CompareTag ("Ball")) {
				ScoreManager.maxScoreCount = 0;
				MissCount++;
				ScoreManager.Instance.HideDisplayObject ();
				if (MissCount == 2) {
					SoundManager._Instance.PlayVocalForceWithoutForce (Ball_Controller.Instance.Vocal_MissApreciation[Random.Range(0,5)]);
					MissCount = 0;
				}
			}
		}
	}
	IEnumerator ToAlpha()
	{
		float alpha = gameObject.GetComponent<Renderer>().material.color.a;

		yield return new WaitForSeconds (0.2f);
		// Alpha drops by each frame's deltaTime, so starting from 1 it falls below 0.2 after
		// roughly 0.8 seconds of frame time, and then the ball is returned.
		while (alpha >= 0.2f)
		{
			alpha -= Time.deltaTime;
			Color newColor = new Color(1, 1, 1, alpha);
			gameObject.GetComponent<Renderer>().material.color = newColor;
			yield return new WaitForSeconds (0.01f);
		}

		if (alpha <= 0.2f)
		{
			Invoke ("BallStoreInList",0);
		}
	}

	void BallStoreInList()
	{
		for (int i =0 ; i<Ball_Controller.Instance.UseBallList.Count ; i++)
		{
			if (Ball_Controller.Instance.UseBallList [i] == gameObject) 
			{
				transform.GetComponent<Rigidbody> ().useGravity = false;
				transform.GetComponent<Rigidbody> ().velocity = Vector3.zero;
				Ball_Controller.Instance.BallList.Add (Ball_Controller.Instance.UseBallList [i]);
				gameObject.SetActive (false);
				Ball_Controller.Instance.UseBallList.RemoveAt (i);
				break;
			}
		}
	}

}
