/*
 * Waits seven seconds after start, then loads the scene at build index 1.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {

	
	public void Start()
	{
        StartCoroutine(wait());
	}
	
	public IEnumerator wait()
	{
		yield return new WaitForSeconds(7);
        Application.LoadLevel(1);
	}
}
