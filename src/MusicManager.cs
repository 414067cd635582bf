using UnityEngine;

public class MusicManager : MonoBehaviour
{
	public static MusicManager Instance;

	public AudioClip Music;

	private AudioSource source;
	private bool on;

	// Assigned every frame by the options toggle, so only a change is heard and saved.
	public bool On
	{
		get { return on; }
		set
		{
			if (on == value)
				return;
			on = value;
			source.volume = on ? 1 : 0;

			PlayerPrefs.SetInt (PlayerPrefsKeys.Music, on ? 1 : 0);
			PlayerPrefs.Save ();
		}
	}

	void Awake ()
	{
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (gameObject);

			on = PlayerPrefs.GetInt (PlayerPrefsKeys.Music, 1) > 0;
			source = gameObject.AddComponent<AudioSource> ();
			source.clip = Music;
			source.loop = true;
			source.volume = on ? 1 : 0;
			source.Play ();
		} else {
			Destroy (gameObject);
		}
	}
}
