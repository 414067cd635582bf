/*
 * Follows the player car at a fixed world-space offset, aiming back at the car with an extra Euler
 * rotation added. Start snaps straight to that pose. LateUpdate then eases position and rotation
 * toward it after the car has moved each frame, and stops following once the game is over. Locked
 * snaps instead of easing.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour
{
    public bool Locked;
    public float PositionSpeed;
    public float RotationSpeed;
    public Vector3 PositionOffset;
	public Vector3 RotationOffset;

	void Start ()
    {
        // Car.PlayerInstance is set in Car.Start, so this relies on the player car's Start running
        // first.
        Car car = Car.PlayerInstance;
		transform.position = car.transform.position + PositionOffset;
		Vector3 eulerRotation = Quaternion.LookRotation(
			car.transform.position - transform.position, Vector3.up).eulerAngles + RotationOffset;
		transform.rotation = Quaternion.Euler(eulerRotation);
	}
	
	void LateUpdate ()
    {
		if(GameManager.Instance.GameOver) return;

        Car car = Car.PlayerInstance;
		
		Vector3 newPosition = car.transform.position + PositionOffset;
		Vector3 eulerRotation = Quaternion.LookRotation(car.transform.position - newPosition, Vector3.up).eulerAngles + RotationOffset;

		// The lerp factor is speed times deltaTime, so PositionSpeed 5 at 60 fps closes about 8%
		// of the gap per frame, and a factor above 1 clamps to a snap.
		float posSpeed = Locked ? 1f : PositionSpeed * Time.deltaTime;
		float rotSpeed = Locked ? 1f : RotationSpeed * Time.deltaTime;

		transform.position = Vector3.Lerp(transform.position, newPosition, posSpeed);
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(eulerRotation), rotSpeed);

	}
}
