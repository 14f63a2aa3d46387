/*
 * Handles a press and release on this object. A release that follows a press, with no exit in
 * between, disables Home's MeshCollider and sets a flag. The next Update starts one coroutine from
 * that flag. The coroutine grows this object to 1.2 times its scale and shrinks it back. It then
 * shows pausequad and lerps its scale toward -5 times its start, sets timeScale to 1 and loads
 * scene 0.
 */
using UnityEngine;
using System.Collections;

public class OnHomw : MonoBehaviour {
	bool ismousedown = false;
	
	bool isTimeScaleZero = false;
	
	public GameObject pausequad;
	public GameObject Home;
	/// <summary>
	/// OnMouseExit clears this and each OnMouseDown sets it again, so dragging off the object
	/// before release cancels the action.
	/// </summary>
	bool ismouseenter = true;
	// Use this for initialization
	void Start () {
	}
	
	void OnMouseDown()
	{
		ismousedown = true;
		ismouseenter = true;
	}
	
	void OnMouseUp()
	{
		if(ismousedown && ismouseenter)
		{
			Home.GetComponent<MeshCollider>().enabled = false;
			isTimeScaleZero = true;
			ismousedown = false;
		}
	}
	// Update is called once per frame
	void Update () 
	{
		if(isTimeScaleZero)
		{
			
			StartCoroutine(scale());
			isTimeScaleZero = false;
		}
	}
	
	IEnumerator scale()
	{
		Vector3 start = transform.localScale;
		Vector3 end = transform.localScale * 1.2f;
		float timer = 0;
		do{
			transform.localScale = Vector3.Lerp(start,end,timer);
			timer += Time.fixedDeltaTime;
			yield return new WaitForEndOfFrame();
		}while (timer <= 0.5f);
		timer = 0;
		
		do{
			transform.localScale = Vector3.Lerp(end,start,timer);
			timer += Time.fixedDeltaTime;
			yield return new WaitForEndOfFrame();
		}while (timer <= 0.5f);
		
		Vector3 startquad = pausequad.transform.localScale;
		Vector3 endquad = pausequad.transform.localScale * -5;
		timer = 0;
		pausequad.SetActive(true);
		do{
			pausequad.transform.localScale = Vector3.Lerp(startquad,endquad,timer);
			timer += Time.fixedDeltaTime;
			yield return new WaitForEndOfFrame();
		}while(timer<=1);
		Time.timeScale = 1;
		Application.LoadLevel(0);
	}
	void OnMouseExit()
	{
		ismouseenter = false;
	}
}
