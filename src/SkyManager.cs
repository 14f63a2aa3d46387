/*
 * When the scene starts, begins a single 100-second Euler-angle tween that turns _Skytrans toward
 * -360 degrees about Y.
 */
using UnityEngine;
using AIS;

public class SkyManager : MonoBehaviour {

	public Transform _Skytrans;
	public AISAnimationCurve curve;
	// Use this for initialization
	void Start () 
	{
		Animation2D.DoAnimate(_Skytrans,new Vector3(0,-360,0),Animation2D.AnimationMode.EulerAngles,true,0,curve,
		                      100f,new Vector3(1,1,1));
	}
}
