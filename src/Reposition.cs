/*
 * Scales local x by ScreenX.aspectRatio / 1.5 once at Start; at aspect 2, x = 3 becomes 4.
 */
using UnityEngine;
using PRIDALIN;

public class Reposition : MonoBehaviour
{
	private Transform t;
	private float referenceAspect;

	private void Start()
	{
		referenceAspect = 1.5f;
		t = transform;

		Vector3 _lPos = t.localPosition;
		_lPos.x = (ScreenX.aspectRatio * _lPos.x) / referenceAspect;
		t.localPosition = _lPos;
	}

}
