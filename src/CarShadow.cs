/*
 * Keeps only yaw each LateUpdate, so the shadow stays flat while the car tilts.
 */
using UnityEngine;

public class CarShadow : MonoBehaviour
{
	void Start ()
    {
	
	}

	void LateUpdate ()
    {
		transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
	}
}
