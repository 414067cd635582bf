/*
 * Tweens the camera with GoKit between the pose it starts in, the menu view, and a view of a
 * chosen garage car. Start records the menu pose so that SwitchToMenu can return there. Awake
 * keeps the first instance in Instance and destroys later ones.
 */
using UnityEngine;

public class MenuCamera : MonoBehaviour
{
    public float Speed;
    public Vector3 GarageCarPositionOffset;
	public Vector3 GarageCarRotationOffset;

	private Vector3 MenuPosition;
	private Vector3 MenuRotation;

	public static MenuCamera Instance;

	void Awake ()
    {
		if(Instance == null)
		{
			Instance = this;
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	void Start ()
    {
		MenuPosition = transform.position;
		MenuRotation = transform.eulerAngles;
	}
	
	void Update ()
    {
	
	}

	public void SwitchToMenu()
	{
		// These are GoKit globals: a new tween cancels one still running on the same property, and
		// all tweens ease with CubicInOut over Speed seconds.
		Go.duplicatePropertyRule = GoDuplicatePropertyRuleType.RemoveRunningProperty;
		Go.defaultEaseType = GoEaseType.CubicInOut;
		
		transform.positionTo(Speed, MenuPosition);
		transform.eulerAnglesTo(Speed, MenuRotation);
	}

	public void SwitchToGarage(int carIndex = 0)
	{
		Go.duplicatePropertyRule = GoDuplicatePropertyRuleType.RemoveRunningProperty;
		Go.defaultEaseType = GoEaseType.CubicInOut;
		Vector3 garagePosition = Garage.Instance.Cars[carIndex].transform.position + GarageCarPositionOffset;
		transform.positionTo(Speed, garagePosition);
		
		// Looks back along the offset toward the car, then adds GarageCarRotationOffset to those
		// angles.
		Vector3 eulerRotation = Quaternion.LookRotation(-GarageCarPositionOffset.normalized, Vector3.up).eulerAngles + GarageCarRotationOffset;
		transform.eulerAnglesTo(Speed, eulerRotation);
	}
}
