/*
 * Deactivates its GameObject when GameInfo's time of day differs from Time.
 */
using UnityEngine;

public class TimeDependent : MonoBehaviour
{
	public TimeOfDay Time;
	
	void Awake ()
	{
		if (GameInfo.Instance != null && GameInfo.Instance.TimeOfDay != Time)
			gameObject.SetActive (false);
	}
}
