/*
 * Loops the Refree call with no exit condition. It waits 2 to 5 whole seconds, cross-fades to
 * "call" and plays one of the first four appreciation clips. Then it waits 2.5 seconds and
 * restarts itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RefreeController : MonoBehaviour
{
	public Animator RefreeAnimator;
	public Transform _trans;
	public AudioClip[] Vocal_Appreciation;
	void Start ()
	{
		
	}

	void Update () 
	{
		
	}

	public IEnumerator PlayRefreeAnimation()
	{
		yield return new WaitForSeconds(Random.Range(2,6));
		RefreeAnimator.CrossFade("call", 0.1f);
		SoundManager._Instance.PlayVocalForceWithoutForce (Vocal_Appreciation[Random.Range(0,4)]);
		yield return new WaitForSeconds(2.5f);
		StartCoroutine (PlayRefreeAnimation());
	}
		
}
