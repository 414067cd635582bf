using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;

	public AudioClip Click;
	public AudioClip Coin;
	public AudioClip DoorOpen;
	public AudioClip DoorClose;
	public AudioClip Woosh;
	public AudioClip Upgrade;
	public AudioClip StartEngine;
	public AudioClip[] Crashes;

	private AudioSource source;
	private bool on;

	public bool On
	{
		get { return on; }
		set
		{
			if (on == value)
				return;
			on = value;

			PlayerPrefs.SetInt (PlayerPrefsKeys.Sound, on ? 1 : 0);
			PlayerPrefs.Save ();
		}
	}

	void Awake ()
	{
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (gameObject);

			source = gameObject.AddComponent<AudioSource> ();
			on = PlayerPrefs.GetInt (PlayerPrefsKeys.Sound, 1) > 0;
		} else {
			Destroy (gameObject);
		}
	}

	public AudioClip GetCrash ()
	{
		return Crashes [Random.Range (0, Crashes.Length)];
	}

	private void Play (AudioClip clip)
	{
		if (On)
			source.PlayOneShot (clip);
	}

	public void PlayClick () { Play (Click); }
	public void PlayCoin () { Play (Coin); }
	public void PlayDoorOpen () { Play (DoorOpen); }
	public void PlayDoorClose () { Play (DoorClose); }
	public void PlayWoosh () { Play (Woosh); }
	public void PlayUpgrade () { Play (Upgrade); }
	public void PlayStartEngine () { Play (StartEngine); }
}
