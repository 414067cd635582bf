using UnityEngine;

public class EffectsManager : MonoBehaviour
{
	public static EffectsManager Instance;

	[Tooltip("Removes itself through DelayedDestroy.")]
	public GameObject Sparks;

	void Awake ()
	{
		Instance = this;
	}

	public void SpawnSparks (Vector3 point)
	{
		Instantiate (Sparks, point, Quaternion.identity);
	}
}
