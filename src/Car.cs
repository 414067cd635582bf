/*
 * Drives a car body through its Rigidbody and animates its visual model. Start copies tuning into
 * the Rigidbody, attaches a controller component chosen by Control, loads upgrade levels from
 * PlayerPrefs and fills Durability. Controllers then write Accelerator, Brakes and Steering, and
 * FixedUpdate clamps these and turns them into forces, a speed cap, a forward ray check, and light
 * and tire animation. Update tilts Model for yaw, roll and pitch without touching physics. Only
 * the player takes collision damage, and reaching zero Durability ends the game through
 * GameManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Chooses which controller component Start attaches; None and Menu attach nothing.
/// </summary>
[System.Serializable]
public enum CarControlType
{
    None,
    Opponent,
    Player,
    Traffic,
	Menu,
}

public class Car : MonoBehaviour
{
	/// <summary>
	/// A +1 or -1 multiplier that flips forces and speeds for cars set to ReverseDirection.
	/// </summary>
	public float Direction
	{
		get
		{
			return ReverseDirection ? -1f : 1f;
		}
	}
	/// <summary>
	/// Signed world-z velocity, negative when moving toward -z whatever the car faces.
	/// </summary>
	public float Speed
	{
		get
		{
			return rigidbody.velocity.z;
		}
	}
	/// <summary>
	/// Speed along the car's own travel direction: a reversed car at -20 on z gives 20, and backing
	/// up gives a negative value.
	/// </summary>
	public float AbsoluteSpeed
	{
		get
		{
			return rigidbody.velocity.z * Direction;
		}
	}
	/// <summary>
	/// Yaw added to the model targets so that a reversed car faces -z.
	/// </summary>
	public float AngleOffset
	{
		get
		{
			return ReverseDirection ? 180f : 0f;
		}
	}
	
	[Header("Basic Info")]
	public int Index;
	public string Name;

	[Header("Physics Properties")]
	public GameObject[] Tires;
	/// <summary>
	/// Half-height of the first tire's renderer bounds, used as the radius for wheel spin.
	/// </summary>
	private float TireRadius;
	public GameObject[] BrakeLights;
	public GameObject LeftTurnLight;
	public GameObject RightTurnLight;
	public float TurnLightFrequency;
	public GameObject EngineParticles;
	/// <summary>
	/// Editor emission rate, kept so Update can scale emission from zero at full durability up to
	/// this rate at none.
	/// </summary>
	private float EngineParticlesMaxEmissionRate;

	/// <summary>
	/// Pins the car in place: FixedUpdate zeroes its velocities and Update skips the model tilt.
	/// </summary>
	public bool Immovable;

	public float Mass;

	public float Drag;
	public float SteeringDrag;
	public float SteeringDragPerUpgrade;
	public float AngularDrag;

	/// <summary>
	/// Collision speeds are checked in ascending order. Below NoDamageSpeed nothing happens, each
	/// band below its speed costs its damage, and at BigDamageSpeed or above Durability drops to 0.
	/// The speeds must rise in that order for every band to be reachable.
	/// </summary>
	[Header("Damage properties")]
	public int NoDamageSpeed;

	public int MinorDamage;
	public float MinorDamageSpeed;

	public int SmallDamage;
	public float SmallDamageSpeed;

	public int MediumDamage;
	public float MediumDamageSpeed;

	public int BigDamage;
	public int BigDamageSpeed;

	[Header("Driving Properties")]
    [Tooltip("How much beating can a car take.")]
	public float MaxDurability;
	/// <summary>
	/// Filled to MaxDurability in Start and lowered only by player collisions.
	/// </summary>
	[HideInInspector]
	public float Durability;
	/// <summary>
	/// Set true in Start for every car that is not the player.
	/// </summary>
	[HideInInspector]
	public bool Immortal;
	[HideInInspector]
	public bool IsPlayer;
	[HideInInspector]
	public bool IsOpponent;
	/// <summary>
	/// Read in Start to turn the model around and used everywhere through Direction, so it must be
	/// set before Start.
	/// </summary>
	[HideInInspector]
	public bool ReverseDirection;
	
	[Tooltip("Hard speed limit.")]
	public float MaximumSpeed;
	[Tooltip("How much does the speed change with each upgrade.")]
	public float MaximumSpeedPerUpgrade;
	
	[Tooltip("Minimum speed to apply breaks.")]
	public float MinimumBreakingSpeed;

	[Tooltip("The amount of force the accelerator applies.")]
	public float AccelerationForce;
	[Tooltip("How much does the acceleration change with each upgrade.")]
	public float AccelerationForcePerUpgrade;
    [Tooltip("How much does pitch change when accelerating.")]
	public float AccelerationPitchChange;
    [Tooltip("How fast does pitch change when accelerating.")]
	public float AccelerationPitchChangeTime;
	
    [Tooltip("The amount of force the breaks apply.")]
	public float BreakingForce;
	[Tooltip("How much does the braking force change with each upgrade.")]
	public float BreakingForcePerUpgrade;
    [Tooltip("How much does pitch change when breaking.")]
	public float BreakingPitchChange;
    [Tooltip("How fast does pitch change when breaking.")]
	public float BreakingPitchChangeTime;

    [Tooltip("The amount of force steering applies")]
	public float SteeringForce;
	[Tooltip("How much does the steering force change per upgrade.")]
	public float SteeringForcePerUpgrade;
	[Tooltip("At how much speed does the car accelerate the fastest.")]
	public float MaximumSteeringSpeed;
	[Tooltip("How much does yaw change when steering.")]
	public float SteeringYawChange;
	[Tooltip("How fast does yaw change when steering.")]
	public float SteeringYawChangeTime;
    [Tooltip("How much does roll change when steering.")]
	public float SteeringRollChange;
    [Tooltip("How fast does roll change when steering.")]
	public float SteeringRollChangeTime;
    [Tooltip("How much does the car wobble.")]
	public float CarWobbleStrenght;
	/// <summary>
	/// Advances by a random 1 to 5 times deltaTime each frame, giving the sine wobble an uneven
	/// rate.
	/// </summary>
	private float carWobbleTime;

	public CarControlType Control;

	[Header("Shop Info")]
	public bool Locked;
	public int Cost;
	[HideInInspector]
	public int SpeedLevel;
	[HideInInspector]
	public int AccelerationLevel;
	[HideInInspector]
	public int HandlingLevel;
	[HideInInspector]
	public int BrakesLevel;

	[Range(1, 5)]
    [Tooltip("Speed graph in garage.")]
	public int SpeedGraph = 1;
    [Tooltip("Acceleration graph in garage.")]
	[Range(1, 5)]
	public int AccelerationGraph = 1;
	[Range(1, 5)]
    [Tooltip("Handling graph in garage.")]
	public int HandlingGraph = 1;
	[Range(1, 5)]
    [Tooltip("Brakes graph in garage.")]
	public int BrakesGraph = 1;
	
	[Header("Control Interface")]
	[Range(0f, 1f)]
    [Tooltip("Acceleration power.")]
	public float Accelerator;
    [Range(0f, 1f)]
    [Tooltip("Braking power.")]
	public float Brakes;
	[Range(-1f, 1f)]
    [Tooltip("Steering power.")]
	public float Steering;

	/// <summary>
	/// Set in Start by the player and opponent cars; a later car of the same type replaces the
	/// reference.
	/// </summary>
	public static Car PlayerInstance;
	public static Car OpponentInstance;
	[HideInInspector]
	public List<Car> CollidedCars = new List<Car>();
	[HideInInspector]
	public GameObject Model;
	[HideInInspector]
	public CarAudio Audio;

	void Awake()
	{
	}
	
	void Start()
	{
		// Model must be a child named Model with a collider, which the ray check and the traffic
		// push read.
		Model = transform.FindChild("Model").gameObject;
		
		Audio = GetComponent<CarAudio>();
		rigidbody.mass = Mass;
		rigidbody.drag = Drag;
		rigidbody.angularDrag = AngularDrag;

		if(Control == CarControlType.Player)
		{
			gameObject.AddComponent<PlayerCar>();
			PlayerInstance = this;
		}
		else if(Control == CarControlType.Traffic)
		{
			gameObject.AddComponent<TrafficCar>();
		}
		else if(Control == CarControlType.Opponent)
		{
			gameObject.AddComponent<OpponentCar>();
			OpponentInstance = this;
		}

		// Stored state defaults to locked, but Index 0 is always unlocked whatever is stored.
		Locked = PlayerPrefs.GetInt(PlayerPrefsKeys.CarLocked(this), 1) > 0 && Index > 0;
		SpeedLevel = PlayerPrefs.GetInt(PlayerPrefsKeys.CarSpeedLevel(this), 0);
		AccelerationLevel = PlayerPrefs.GetInt(PlayerPrefsKeys.CarAccelerationLevel(this), 0);
		HandlingLevel = PlayerPrefs.GetInt(PlayerPrefsKeys.CarHandlingLevel(this), 0);
		BrakesLevel = PlayerPrefs.GetInt(PlayerPrefsKeys.CarBrakingLevel(this), 0);

		// Needs at least one tire.
		TireRadius = Tires[0].renderer.bounds.extents.y;
		Durability = MaxDurability;
		if(Control != CarControlType.Player)
		{
			Immortal = true;
		}

		if(Control == CarControlType.Player) IsPlayer = true;
		if(Control == CarControlType.Opponent) IsOpponent = true;

		// Turns only the model; the Rigidbody still moves along -z through Direction.
		if(ReverseDirection)
		{
			Model.transform.localEulerAngles = new Vector3(
				Model.transform.localEulerAngles.x, 180f, 
				Model.transform.localEulerAngles.z);
		}

		if(EngineParticles != null)
		{
			EngineParticlesMaxEmissionRate = EngineParticles.particleSystem.emissionRate;
		}
	}

	void Update()
	{
		if(EngineParticles != null)
		{
			// Emission grows as durability falls, so at half durability it is half the editor
			// rate.
			EngineParticles.particleSystem.emissionRate = 
				(1f - Durability / MaxDurability) * EngineParticlesMaxEmissionRate;
		}

		if(Immovable) return;

		// Yaw target: with SteeringYawChange 10 and full right steer at or above
		// MaximumSteeringSpeed it is 10 degrees, or 180 - 10 = 170 for a reversed car.
		float yawAngle = AngleOffset + Steering * SteeringYawChange * 
			Mathf.Clamp01(AbsoluteSpeed / MaximumSteeringSpeed) * Direction;
		// LerpAngle takes the short way round, so easing from 350 to 10 passes through 0.
		float yaw = Mathf.LerpAngle(Model.transform.localEulerAngles.y, yawAngle, SteeringYawChangeTime * Time.deltaTime);
		Model.transform.localEulerAngles = new Vector3(
			Model.transform.localEulerAngles.x, yaw, 
			Model.transform.localEulerAngles.z);

		float rollAngle = Steering * SteeringRollChange * 
			Mathf.Clamp01(AbsoluteSpeed / MaximumSteeringSpeed) * Direction;
		float roll = Mathf.LerpAngle(Model.transform.localEulerAngles.z, rollAngle, SteeringRollChangeTime * Time.deltaTime);
		Model.transform.localEulerAngles = new Vector3(
			Model.transform.localEulerAngles.x, Model.transform.localEulerAngles.y, roll);
		
		// Braking pitch wins when both pedals are past half and speed exceeds
		// MinimumBreakingSpeed; with neither pedal, pitch eases back to level.
		if(Brakes > .5f && AbsoluteSpeed > MinimumBreakingSpeed)
		{
			float breakingPitch = Mathf.LerpAngle(Model.transform.localEulerAngles.x, 
			                                      BreakingPitchChange, 
			                                      BreakingPitchChangeTime * Time.deltaTime);
			Model.transform.localEulerAngles = new Vector3(
				breakingPitch, Model.transform.localEulerAngles.y, 
				Model.transform.localEulerAngles.z);
		}
		else if(Accelerator > 0.5f)
		{
			float accelerationPitch = Mathf.LerpAngle(Model.transform.localEulerAngles.x, 
			                                          AccelerationPitchChange, 
			                                          AccelerationPitchChangeTime * Time.deltaTime);
			Model.transform.localEulerAngles = new Vector3(
				accelerationPitch, Model.transform.localEulerAngles.y, 
				Model.transform.localEulerAngles.z);
		}
		else
		{
			float pitch = Mathf.LerpAngle(Model.transform.localEulerAngles.x, 
			                              0f, 
			                              AccelerationPitchChangeTime * Time.deltaTime);
			Model.transform.localEulerAngles = new Vector3(
				pitch, Model.transform.localEulerAngles.y, 
				Model.transform.localEulerAngles.z);
		}

		carWobbleTime += Random.Range(Time.deltaTime, 5f * Time.deltaTime);
	}

	void FixedUpdate()
	{
		// Inputs are clamped here, so controllers may write out-of-range values and still get
		// bounded forces.
		Accelerator = Mathf.Clamp01(Accelerator);
		Brakes = Mathf.Clamp01(Brakes);
		Steering = Mathf.Clamp(Steering, -1f, 1f);

		float wobble = Mathf.Sin(carWobbleTime * 0.2f) * CarWobbleStrenght;

		// Each upgrade level adds its per-upgrade amount: SteeringForce 10, 2 per upgrade and
		// level 3 give 16.
		float steeringForce = SteeringForce + HandlingLevel * SteeringForcePerUpgrade;
		
		// Lateral acceleration along world x scales with speed, so a stopped car cannot steer.
		Vector3 steeringDirection = Vector3.right * steeringForce * Steering * 
			Mathf.Clamp01(AbsoluteSpeed / MaximumSteeringSpeed) * Direction;

		steeringDirection += Vector3.right * wobble * 
			Mathf.Clamp01(AbsoluteSpeed / MaximumSteeringSpeed) * Direction;
		
		rigidbody.AddForce(steeringDirection, ForceMode.Acceleration);
		
		float steeringDragForce = SteeringDrag + HandlingLevel * SteeringDragPerUpgrade;
		
		// Opposes sideways velocity, so lateral slide dies out once steering stops.
		Vector3 steeringDragDirection = Vector3.right * -rigidbody.velocity.x * steeringDragForce;
		rigidbody.AddForce(steeringDragDirection, ForceMode.Acceleration);

		float acceleratorForce = AccelerationForce + AccelerationLevel * AccelerationForcePerUpgrade;

		Vector3 accelerating = new Vector3(0, 0, acceleratorForce * Accelerator * Direction);
		// ForceMode.Force divides by mass, unlike the steering accelerations, so Mass affects
		// acceleration and braking but not steering.
		rigidbody.AddForce(accelerating, ForceMode.Force);

		// Opposes the current z velocity only above MinimumBreakingSpeed, so brakes never push the
		// car backwards.
		if(Mathf.Abs(Speed) > MinimumBreakingSpeed)
		{
			float breakingForce = BreakingForce + BrakesLevel * BreakingForcePerUpgrade;
			float sign = Mathf.Sign(rigidbody.velocity.z);
			Vector3 breaking = new Vector3(0, 0, -breakingForce * Brakes * sign);
			rigidbody.AddForce(breaking, ForceMode.Force);
		}

		float maxSpeed = MaximumSpeed + SpeedLevel * MaximumSpeedPerUpgrade;
		// Caps travel-direction speed only, and reaching the cap also clears vertical velocity.
		if(AbsoluteSpeed > maxSpeed)
		{
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0f, maxSpeed * Direction);
		}

		// Runs after every force, so an immovable car ends each step at rest.
		if(Immovable)
		{
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}
		
		// Only the player and opponent probe ahead, with two rays from the front corners of the
		// model collider reaching 1.5 steps of travel and hitting layer 9 only.
		if(IsPlayer || IsOpponent)
		{
			float rayDistance = rigidbody.velocity.z * Time.fixedDeltaTime * 1.5f;
			// Positive only while moving toward +z, so reversed cars skip the probe.
			if(rayDistance > 0f)
			{
				Vector3 leftPosition = transform.position - Model.transform.right * 
					Model.collider.bounds.extents.x * 0.9f + Model.transform.forward * Model.collider.bounds.extents.z;
				RaycastHit leftHit;
				bool leftCollided = Physics.Raycast(new Ray(leftPosition, Vector3.forward), out leftHit, rayDistance, 1 << 9);
				Vector3 rightPosition = transform.position + Model.transform.right * 
					Model.collider.bounds.extents.x * 0.9f + Model.transform.forward * Model.collider.bounds.extents.z;
				RaycastHit rightHit;
				bool rightCollided = Physics.Raycast(new Ray(rightPosition, Vector3.forward), out rightHit, rayDistance, 1 << 9);
				
				if(leftCollided || rightCollided)
				{
					// The left hit takes precedence when both rays hit.
					float hitDistance = leftCollided ? leftHit.distance : rightHit.distance;
					// Keeps a third of the z speed, then moves the car forward by the hit distance
					// plus twice the minimum penetration.
					rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, rigidbody.velocity.z / 3f);
					transform.position += Vector3.forward * hitDistance + Vector3.forward * Physics.minPenetrationForPenalty * 2f;
				}
			}
		}

		foreach(GameObject tire in Tires)
		{
			// Tires mirrored against the car body spin the other way so that all roll forward.
			bool mirrored = Vector3.Dot(tire.transform.right, transform.right) < 0f;
			// Degrees per step are distance over circumference times 360: 10 units/s, a 0.02 s
			// step and radius 0.3 give 0.2 / 1.885 * 360, about 38 degrees.
			tire.transform.Rotate(Vector3.right, Speed * Time.deltaTime / (
				2f * TireRadius * Mathf.PI) * 360f * (mirrored ? -1f : 1f));
		}

		foreach(GameObject brakeLight in BrakeLights)
		{
			Color color = brakeLight.renderer.material.color;
			color.a = Brakes;
			// At night brake lights never fall below 0.7 alpha, rising to 1 at full brakes.
			if(GameInfo.Instance.TimeOfDay == TimeOfDay.Night)
			{
				color.a = 0.7f + Brakes * 0.3f;
			}
			brakeLight.renderer.material.color = color;
		}

		// Alpha pulses with the absolute sine, giving one blink every pi / TurnLightFrequency
		// seconds.
		if(Steering > 0f && RightTurnLight)
		{
			Color color = RightTurnLight.renderer.material.color;
			color.a = Mathf.Abs(Mathf.Sin(Time.time * TurnLightFrequency));
			RightTurnLight.renderer.material.color = color;
		}
		else if(Steering < 0f && LeftTurnLight)
		{
			Color color = LeftTurnLight.renderer.material.color;
			color.a = Mathf.Abs(Mathf.Sin(Time.time * TurnLightFrequency));
			LeftTurnLight.renderer.material.color = color;
		}
		else if(RightTurnLight && LeftTurnLight)
		{
			// With no steering, both lights get alpha 0.
			Color color = RightTurnLight.renderer.material.color;
			color.a = 0f;
			RightTurnLight.renderer.material.color = color;
			LeftTurnLight.renderer.material.color = color;
		}
	}

	void LateUpdate()
	{
		// Traffic cars overlapping the opponent nearly in line are eased apart each frame: 2%
		// toward a quarter-length ahead for the traffic car, and the same amount behind for the
		// opponent.
		Car opponent = OpponentInstance;
		if(opponent && Control == CarControlType.Traffic)
		{
			if(Model.collider.bounds.Intersects(opponent.Model.collider.bounds))
			{
				// The side offset must be under 95% of half-width, so glancing side overlaps are
				// left to physics.
				if(Mathf.Abs(opponent.transform.position.x - transform.position.x) < 
				  Model.collider.bounds.extents.x * 0.95f)
				{
					transform.position = Vector3.Lerp(transform.position, 
					                                  transform.position + Vector3.forward * 
					                                  Model.collider.bounds.extents.z / 2f, 
					                                  0.02f);
					opponent.transform.position = Vector3.Lerp(opponent.transform.position, 
					                                  opponent.transform.position - Vector3.forward * 
					                                  opponent.Model.collider.bounds.extents.z / 2f, 
					                                  0.02f);
				}
			}
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if(IsPlayer)
		{
			// Only objects on layers 9 or 10 count; other contacts leave durability untouched.
			if(collision.gameObject.layer == 9 || collision.gameObject.layer == 10)
			{
				Car car = collision.transform.GetComponent<Car>();
				// Each car is listed once for five seconds, but crash sound and damage still apply
				// on every contact.
				if(car != null && !CollidedCars.Contains(car))
				{
					CollidedCars.Add(car);
					StartCoroutine(RemoveCollidedCar(car));
				}

				Audio.PlayCrash();
				EffectsManager.Instance.SpawnSparks(collision.contacts[0].point);

				float collisionSpeed = 0f;
				// Against a body with no Rigidbody, damage uses the car's horizontal speed times
				// how square-on the hit is: 20 units/s at 60 degrees to the normal gives 20 * 0.5
				// = 10.
				if(collision.rigidbody == null)
				{
					Vector3 carDirection = rigidbody.velocity.normalized;
					Vector3 hitNormal = collision.contacts[0].normal;
					float carDotNormal = Mathf.Abs(Vector3.Dot(carDirection, hitNormal));
					Vector3 carVelocity = rigidbody.velocity;
					carVelocity.y = 0;
					collisionSpeed = carVelocity.magnitude * carDotNormal;
				}
				else
				{
					// Otherwise the pair's horizontal relative velocity is used the same way, so a
					// car moving alongside at the same speed deals little.
					Vector3 relativeVelocity = collision.relativeVelocity;
					relativeVelocity.y = 0;
					Vector3 relDirection = relativeVelocity.normalized;
					Vector3 hitNormal = collision.contacts[0].normal;
					float relDotNormal = Mathf.Abs(Vector3.Dot(relDirection, hitNormal));
					collisionSpeed = relativeVelocity.magnitude * relDotNormal;
				}

				if(collisionSpeed > NoDamageSpeed)
				{
					if(collisionSpeed < MinorDamageSpeed)
					{
						Durability -= MinorDamage;
					}
					else if(collisionSpeed < SmallDamageSpeed)
					{
						Durability -= SmallDamage;
					}
					else if(collisionSpeed < MediumDamageSpeed)
					{
						Durability -= MediumDamage;
					}
					else if(collisionSpeed < BigDamageSpeed)
					{
						Durability -= BigDamage;
					}
					else
					{
						Durability = 0f;
					}
				}
			}

			// Checked after every player collision, even one that did no damage; the GameOver test
			// keeps Over from being called twice.
			if(Durability <= 0f && !GameManager.Instance.GameOver) GameManager.Instance.Over();
		}
	}
	
	/// <summary>
	/// If this car is destroyed, the coroutine stops with it.
	/// </summary>
	IEnumerator RemoveCollidedCar(Car car)
	{
		yield return new WaitForSeconds(5f);
		CollidedCars.Remove(car);
	}
}
