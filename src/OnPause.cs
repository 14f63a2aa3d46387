/*
 * Drives a pause button. A press starts an Animation2D scale tween toward end. A release that
 * follows a press, with no exit in between, sets a flag that the next Update consumes. That Update
 * clears MainGameScript.isPause, pauses the AudioListener and turns quad's collider off and play's
 * on. It also starts a coroutine that shows pausequad, lerps its scale from -5 times its start
 * back to the start, and hides this renderer.
 */
using UnityEngine;
using System.Collections;
using AIS;

public class OnPause : MonoBehaviour 
{
	bool ismousedown = false;
	
	bool isTimeScaleZero = false;
	
	public GameObject pausequad;
	
	bool isclick=false;
	bool ismouseenter = true;
	public GameObject quad,play,cam;
	
	public Vector3 start, end;
	public AISAnimationCurve curve;
	// Use this for initialization
	void Start () {
		start = transform.localScale;
		// end is start mirrored through the origin and scaled by 1.01, e.g. (1,1,1) becomes
		// (-1.01,-1.01,-1.01).
		end = transform.localScale * -1.01f;
	}
	
	void OnMouseDown()
	{
		ismousedown = true;
		ismouseenter = true;
		StartCoroutine(Up());
	}
	
	void OnMouseUp()
	{
		if(ismousedown && ismouseenter)
		{
			isTimeScaleZero = true;
			ismousedown = false;
			transform.localScale = start;
		}
	}
	// Update is called once per frame
	void Update ()
	{
		if(InputX.GetMouseButtonUp(0)|| InputX.touchCount ==0)
		{
			transform.localScale = start;
		}
		if(isTimeScaleZero)
		{
			transform.localScale = start;
			MainGameScript.isPause = false;
			AudioListener.pause=true;
			quad.GetComponent<MeshCollider>().enabled = false;
			play.GetComponent<MeshCollider>().enabled = true;
			StartCoroutine(scale());
			isTimeScaleZero = false;
		}

	}
	IEnumerator scale()
	{
		
		float timer = 0;
		Vector3 startquad = pausequad.transform.localScale;
		Vector3 endquad = pausequad.transform.localScale * -5;
		
		timer=0;
		pausequad.SetActive(true);
		do
		{
			pausequad.transform.localScale=Vector3.Lerp(endquad,startquad,timer);
			timer+=Time.fixedDeltaTime;
			yield return new WaitForEndOfFrame();
		}while(timer<=1);
		
		GetComponent<MeshRenderer>().enabled=false;
		MonoBehaviour.print("Blur");
	}
	IEnumerator Up()
	{
		AIS.Animation2D.DoAnimate (transform, end, AIS.Animation2D.AnimationMode.LocalScale, false, 0, curve, 
		                           0.3f, new Vector3 (1, 1, 1));
		yield return new WaitForEndOfFrame();
	}
	void OnMouseExit()
	{
		ismouseenter = false;
	}
	void OnMouseEnter()
	{
	}
}
