/*
 * Waits six seconds in a coroutine, then loads the GAME scene.
 */
using UnityEngine;
using System.Collections;

public class LOADGAME : MonoBehaviour
{

	public int firstp = 0;
	void Start ()
	{
		firstp = PlayerPrefs.GetInt ("firstp");
		StartCoroutine ("gamestarter");

	}

	void Update ()
	{

	}

	IEnumerator gamestarter ()
	{
		yield return new WaitForSeconds (6);
		Application.LoadLevel ("GAME");
	}
}
