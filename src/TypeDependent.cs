/*
 * Deactivates its GameObject unless GameTypes includes GameInfo's game type; does nothing when
 * there is no GameInfo.
 */
using System.Collections.Generic;
using UnityEngine;

public class TypeDependent : MonoBehaviour
{
	public List<GameType> GameTypes;
	
	void Awake ()
	{
		if (GameInfo.Instance != null && !GameTypes.Contains(GameInfo.Instance.GameType))
			gameObject.SetActive (false);
	}
}
