/*
 * Hides the garage Resume button at start. When GameInfo requests the garage, it enables that
 * button, clears the request, points the camera at the selected car and opens Garage.
 */
using UnityEngine;

public class ShowMenu : MonoBehaviour
{
	void Start ()
	{
		transform.FindChild("Garage").FindChild("Resume").GetComponent<GarageResumeButton>().enabled = false;
	}

	void LateUpdate ()
	{        
		if (GameInfo.Instance.ShowGarage)
		{
			transform.FindChild("Garage").FindChild("Resume").GetComponent<GarageResumeButton>().enabled = true;

			GameInfo.Instance.ShowGarage = false;
			MenuCamera.Instance.SwitchToGarage(GameInfo.Instance.SelectedCarIndex);
			GetComponent<Menu>().Activate("Garage");
		}
	}
}
