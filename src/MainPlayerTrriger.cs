/*
 * Plays a particle effect and a hit animation when something enters this trigger. It picks the
 * animation from MPCont's stance flags and switches with zero fade time.
 */
using UnityEngine;

public class MainPlayerTrriger : MonoBehaviour
{
	public MainPlayerController MPCont;
	public ParticleSystem HeadParticle;

	void Start ()
	{
		
	}

	void Update () {

	}

	void OnTriggerEnter(Collider cldr)
	{
		HeadParticle.Play ();
		Debug.Log ("Collide Ball" + cldr.name);
		if (MPCont._isRight)
		{
			MPCont.MainPlayerAnimartor.CrossFade ("RightHit", 0f);
		} 
		else if (MPCont._isLeft) 
		{
			MPCont.MainPlayerAnimartor.CrossFade ("LeftHit", 0f);

		} 
		else 
		{
			MPCont.MainPlayerAnimartor.CrossFade ("MiddleHit", 0f);
		}
	}

}
