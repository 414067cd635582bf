/*
 * Holds the chosen time of day, game type, control type and car in one object that survives scene
 * loads.
 */
using UnityEngine;

[System.Serializable]
public enum TimeOfDay
{
	Day,
	Night,
}

[System.Serializable]
public enum GameType
{
	OneWay,
	TwoWay,
	OneOnOne,
	Vertical,
}

[System.Serializable]
public enum PlayerControlType
{
	Keyboard,
	Touch,
	Tilt,
}

public class GameInfo : MonoBehaviour 
{
	public TimeOfDay TimeOfDay;
	public GameType GameType;

	private PlayerControlType controlType;
	public PlayerControlType ControlType 
	{
		get 
		{
			return controlType;
		}
		set 
		{
			controlType = value;
			
			// Every assignment writes the value to PlayerPrefs and saves it at once, so the
			// assignment in Awake also rewrites the stored value.
			PlayerPrefs.SetInt (PlayerPrefsKeys.ControlType, (int)value);
			PlayerPrefs.Save ();
		}
	}

	public string SelectedCar;
	public static GameInfo Instance;

	void Awake ()
	{
		// The first instance stays and any later copy destroys itself.
		if (Instance != null) {
			Destroy (gameObject);
		} else {
			Instance = this;

			DontDestroyOnLoad (gameObject);

			// Touch is used when no control type has been stored yet.
			ControlType = (PlayerControlType)PlayerPrefs.GetInt (PlayerPrefsKeys.ControlType, (int)PlayerControlType.Touch);
		}
	}

	//no garage before first game
	public bool ShowGarage;
	public int SelectedCarIndex;
}
