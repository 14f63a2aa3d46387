using UnityEngine;

public class MainGameScript : MonoBehaviour
{
	public static bool isPause;
}
