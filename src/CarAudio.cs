/*
 * Gives a car two sound sources: a one-shot source on the car for crash effects and a looping
 * engine source on a new child object. Engine pitch and volume map forward speed between their
 * minimum and maximum. Update eases toward those targets at EngineReactionTime. When sound is off,
 * no GameManager exists or the game is paused, both sources are muted each frame. A Car must be on
 * the same object, and Start must run before PlayCrash.
 */
using UnityEngine;

public class CarAudio : MonoBehaviour
{
	[Header("Effects")]
	public float EffectsVolume;
	
	[Header("Engine")]
	public float EngineReactionTime;
	public bool EngineOn;
	public float EngineVolume;
	public float EngineMinPitch;
	public float EngineMaxPitch;
	public float EngineMinVolume;
	public float EngineMaxVolume;

	private float enginePitch;
	private float engineVolume;
	private AudioSource EffectsSource;
	private AudioSource EngineSource;

	public AudioClip Engine;
	
	private Car car;
	
	void Start ()
    {
		car = GetComponent<Car>();

		EffectsSource = gameObject.AddComponent<AudioSource>();
		EffectsSource.playOnAwake = false;
		EffectsSource.loop = false;
		EffectsSource.rolloffMode = AudioRolloffMode.Linear;
		EffectsSource.volume = EffectsVolume;

		GameObject engineObject = new GameObject("Engine");
		engineObject.transform.parent = transform;
		EngineSource = engineObject.AddComponent<AudioSource>();
		EngineSource.playOnAwake = false;
		EngineSource.loop = true;
		EngineSource.rolloffMode = AudioRolloffMode.Linear;

		if(EngineOn)
		{
			EngineSource.clip = Engine;
			EngineSource.pitch = Mathf.Lerp(EngineMinPitch, EngineMaxPitch, 
			                                Mathf.Clamp01(rigidbody.velocity.z / car.MaximumSpeed));
			EngineSource.volume = Mathf.Lerp(EngineMinVolume, EngineMaxVolume, 
			                                 Mathf.Clamp01(rigidbody.velocity.z / car.MaximumSpeed)) * EngineVolume;
			EngineSource.Play();
		}
	}

	void Update ()
    {
		if(SoundManager.Instance.On && GameManager.Instance != null && ! GameManager.Instance.Paused) 
		{
			EffectsSource.volume = EffectsVolume; 

			float newEnginePitch = Mathf.Lerp(EngineMinPitch, EngineMaxPitch, Mathf.Clamp01(rigidbody.velocity.z / car.MaximumSpeed));
			// Eased rather than set, so pitch glides after speed changes and volume fades back in
			// from 0 after a mute.
			EngineSource.pitch = Mathf.Lerp(EngineSource.pitch, newEnginePitch, EngineReactionTime * Time.deltaTime);
			float newEngineVolume = Mathf.Lerp(EngineMinVolume, EngineMaxVolume, Mathf.Clamp01(rigidbody.velocity.z / car.MaximumSpeed)) * EngineVolume;
			EngineSource.volume = Mathf.Lerp(EngineSource.volume, newEngineVolume, EngineReactionTime * Time.deltaTime);
		}
		else
		{
			EngineSource.volume = 0;
			EffectsSource.volume = 0;
		}
	}

	public void PlayCrash()
	{
		// PlayOneShot lets crash sounds overlap on the one effects source.
		EffectsSource.PlayOneShot(SoundManager.Instance.GetCrash());
	}
}
