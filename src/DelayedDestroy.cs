/*
 * Destroys its own game object Delay seconds after Start runs.
 */
using UnityEngine;
using System.Collections;

public class DelayedDestroy : MonoBehaviour 
{
	public float Delay;

	void Start ()
	{
		StartCoroutine (Destroy ());
	}

	IEnumerator Destroy ()
	{
		yield return new WaitForSeconds (Delay);
		Destroy (gameObject);
	}
}
