using UnityEngine;
using System.Collections.Generic;

public class OpponentCar : MonoBehaviour
{
	private Car car;
	private Car player;
	private float playerMaximumSpeed;
	private int targetLane;

	public float FarAheadRange = 120;
	public float AheadRange = 40.0f;
	public float BehindRange = -20.0f;
	public float FarBehindRange = -40.0f;
	private float SpeedReaction = 0.5f;
	private float LaneTolerance = .3f;
	private float LookAheadRange = 30;
	private List<int> freeLanes = new List<int>();

	void Start ()
	{
		car = GetComponent<Car> ();

		player = Car.PlayerInstance;
		playerMaximumSpeed = player.MaximumSpeed + player.MaximumSpeedPerUpgrade * player.SpeedLevel;

		//starting max speed is overal equal
		car.MaximumSpeed = playerMaximumSpeed;
		
		targetLane = Track.Instance.GetCarLane (car);
		
		//different speed reaction for each car
		SpeedReaction = Random.Range (0.6f, 2.0f);
	}
	
	void Update ()
	{
		//main chasing
		float distance = (transform.position.z - player.transform.position.z);
		
		bool isFarAhead = distance > FarAheadRange;
		bool isAhead = distance > AheadRange;
		bool isFarBehind = distance < FarBehindRange;
		bool isBehind = distance < BehindRange;

		//lower speed and follow player to not get too far ahead
		if (isFarAhead) {
			car.MaximumSpeed = Mathf.Lerp (car.MaximumSpeed, playerMaximumSpeed * 0.4f, SpeedReaction * Time.deltaTime);
		}

		//overtake slowly
		else if (isAhead) {
			car.MaximumSpeed = Mathf.Lerp (car.MaximumSpeed, playerMaximumSpeed * 0.6f, SpeedReaction * Time.deltaTime);
		} else if (isFarBehind) { //too far behind, faster always makes overtaking faster
			transform.position = new Vector3 (transform.position.x, 0, player.transform.position.z + FarBehindRange);
			car.MaximumSpeed = playerMaximumSpeed * 2.0f;
		} else if (isBehind) { //if still behind, increase speed dramatically
			car.MaximumSpeed = Mathf.Lerp(car.MaximumSpeed, playerMaximumSpeed * 2.0f, SpeedReaction * Time.deltaTime);
		} else {//when in same position, overtake little faster
			car.MaximumSpeed = Mathf.Lerp(car.MaximumSpeed, playerMaximumSpeed*1.2f, SpeedReaction*Time.deltaTime);
		}

		//open up throttle
		car.Accelerator = 1;
		car.Brakes = 0;
		if (GameManager.Instance.GameOver) {
			car.Accelerator = 0;
			car.Brakes = 1;

			return;
		}

		//look for car in front
		bool carInFront = Physics.CheckCapsule (new Vector3 (transform.position.x, 0, transform.position.z + car.Model.collider.bounds.extents.z + 3), new Vector3 (transform.position.x, 0, transform.position.z + LookAheadRange), Track.Instance.LaneWidth * 0.4f, 768);
		//if so, apply brakes
		if (carInFront) {
			car.Brakes=1;
		} else {
			car.Brakes = 0;
		}
		
		//if current lane has a car, find a free lane
		int currentLane = Track.Instance.GetCarLane (car);
		bool isCurrentLaneFree = CheckLane (currentLane);
		if (!isCurrentLaneFree) {
			freeLanes.Clear ();
			
			for (int i = 0; i < Track.Instance.LaneNumber; i++) {
				//skip current lane
				if (i == currentLane) {
					continue;
				}

				//check if lane is empty
				if (CheckLane (i)) {
					freeLanes.Add (i);
				}
			}

			//if there are free lanes
			if (freeLanes.Count > 0) 
			{
				//compute free lane closest to current lane
				if(!freeLanes.Contains (targetLane))
				{
					freeLanes.Sort((int a, int b) => { return Mathf.Abs(a-currentLane).CompareTo(Mathf.Abs(b-currentLane));});

					targetLane = freeLanes[0];
				}
			}
			else //panic mode!
			{
				car.Brakes = 1;
				car.Accelerator = 0;
			}
		}

		//while having a target lane, try to be on it
		SteerTowardsLane (targetLane);
	}

	//returns true if lane is free
	bool CheckLane (int i) 
	{
		float lanePos = Track.Instance.GetLanePosition (i);
		return !Physics.CheckCapsule (new Vector3 (lanePos, 0, transform.position.z + car.Model.collider.bounds.extents.z + 3), new Vector3 (lanePos, 0, transform.position.z + LookAheadRange), Track.Instance.LaneWidth * 0.4f,768);
	}

	//take car to other lane
	void SteerTowardsLane (int i)
	{
		float lanePos = Track.Instance.GetLanePosition (i);
		if (transform.position.x < lanePos - LaneTolerance) {
			car.Steering = 1;
		} else if (transform.position.x > lanePos + LaneTolerance) {
			car.Steering = -1;
		} else {
			car.Steering = 0.0f;
		}
	}
}
