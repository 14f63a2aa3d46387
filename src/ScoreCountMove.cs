using UnityEngine;

public class ScoreCountMove : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnEnable()
	{
		Debug.Log("Enable");
		Invoke("Desable",1f);
	}

	void Desable()
	{
		gameObject.SetActive(false);
		// Returns this popup to the free pool one second after it is shown, so ScoreManager can
		// reuse it for the next "+points" text.
		ScoreManager.Instance.FreeMoveScoreList.Add(gameObject.GetComponent<TextMesh>());
	}

	void OnDesable()
	{
		Debug.Log("Desable");
	}
}
