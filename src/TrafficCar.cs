/*
 * Drives a traffic car. It starts at its maximum speed along its direction, stops behind a
 * detected car and otherwise keeps its speed between half the maximum and the maximum. It
 * sometimes changes lanes as the player comes near. A collision with layer 8, 9 or 10 marks it as
 * crashed for good, and from then on it only brakes and coasts.
 */
using UnityEngine;
using System.Collections;

public class TrafficCar : MonoBehaviour 
{
	private Car car;
	private bool crashed;
	private bool turning;

	private bool lastClose;
	private bool close;
	private bool carInFront;
	
	void Start ()
	{
		car = GetComponent<Car> ();
		car.Accelerator = 0;


		// The car starts at cruising speed, and Direction sets which way along z it travels.
		rigidbody.velocity = Vector3.forward * car.MaximumSpeed * car.Direction;
	}
	
	void Update ()
	{
		if (GameManager.Instance.GameOver) {
			car.Accelerator = 0;
			car.Brakes = 1;
			car.Steering = 0;

			return;
		}
		if (crashed) {
			// A crashed car brakes until its forward speed is 10 or less and then coasts.
			if(Mathf.Abs(rigidbody.velocity.z) > 10)
			{
				car.Brakes = 1;
			}
			else
			{
				car.Brakes = 0;
			}
			car.Accelerator = 0;
			car.Steering = 0;

			return;
		}

		// The capsule spans the car's length with a radius of its half width and sweeps 30 units
		// in its direction of travel.
		carInFront = Physics.CapsuleCast (transform.position - Vector3.forward * car.Model.collider.bounds.extents.z, transform.position + Vector3.forward * car.Model.collider.bounds.extents.z, car.Model.collider.bounds.extents.x, Vector3.forward * car.Direction, 30, 768);
		
		// A lane change in progress ignores a car in front, so the move is not stopped halfway.
		if (carInFront && !turning) {
			car.Accelerator =0;
			car.Brakes = Mathf.Lerp (car.Brakes, 1, 10 * Time.deltaTime);
			car.Steering = 0;

			return;
		} else {
			car.Brakes = 0;
		}

		if (car.Accelerator > 0 && car.AbsoluteSpeed > car.MaximumSpeed) {
			
			car.Accelerator = 0;
		}

		// This gives a band with hysteresis: with a maximum of 40, the throttle cuts above 40 and
		// comes back on below 20.
		if (car.Accelerator <= 0 && car.AbsoluteSpeed < car.MaximumSpeed/2) {
			car.Accelerator = 1;
		}

		lastClose = close;
		// Close is also true for any car behind the player, since the difference is then negative.
		close = transform.position.z - Car.PlayerInstance.transform.position.z < 55;
		
		//carefully try to make a move if player is close and not doing so already
		if (!lastClose && close && Random.value<0.2f && !turning && !car.ReverseDirection) {
			StartCoroutine (Turn ());
		}

	}

	void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.layer == 8 || collision.gameObject.layer == 10 || collision.gameObject.layer == 9) {
			crashed = true;
			// Durability is zeroed on this collision.
			car.Durability = 0;
		}
	}

	IEnumerator Turn ()
	{
		turning = true;
		float side = (Random.value) > 0.5f ? 1 : -1;

		int lane = Track.Instance.GetCarLane (car);

		if (GameInfo.Instance.GameType == GameType.TwoWay) {
			// With 4 lanes these are lanes 1 and 2, which always move toward +x in TwoWay.
			if(lane == Mathf.CeilToInt(Track.Instance.LaneNumber/2.0f-1) || lane == Mathf.CeilToInt(Track.Instance.LaneNumber/2.0f) )
			{
				side = 1;
			}
		}


		if( (GameInfo.Instance.GameType == GameType.Vertical || GameInfo.Instance.GameType == GameType.OneOnOne))
		{
			// In Vertical and OneOnOne, the lane below the middle turns -x and the lane above the
			// middle turns +x. With 4 lanes, lane 1 goes -x and lane 2 goes +x.
			if(lane == Mathf.CeilToInt(Track.Instance.LaneNumber/2.0f-1))
			{
				side=-1;
			}

			if(lane ==Mathf.CeilToInt(Track.Instance.LaneNumber/2.0f) )
			{
				side = 1;
			}
		}
		
		// The target lane is checked from 2 units behind the car to 15 units ahead of its front.
		// If anything is there, the turn is dropped.
		bool hit = Physics.CheckCapsule (transform.position+(Track.Instance.LaneLineWidth+Track.Instance.LaneWidth) * Vector3.right * side-Vector3.forward*(2+car.Model.collider.bounds.extents.z), transform.position+(Track.Instance.LaneLineWidth+Track.Instance.LaneWidth) * Vector3.right * side + Vector3.forward *(15+car.Model.collider.bounds.extents.z), car.Model.collider.bounds.extents.x,1536);

		if (hit) {
			turning = false;
			yield break;
		}
		
		//do turning
		
		float starting = transform.position.x;
		float next = starting + (Track.Instance.LaneWidth + Track.Instance.LaneLineWidth) * side;
		
		while(Mathf.Abs(transform.position.x-next)>0.05f )//near enough
		{
			if(crashed)
			{
				turning=false;
				yield break;
			}
			
			// Steering shrinks as the gap closes. With a lane step of 4 and 2 units left, strength
			// is 0.5.
			float strength = Mathf.Clamp01( Mathf.Abs(transform.position.x-next) / (Track.Instance.LaneWidth + Track.Instance.LaneLineWidth) );
			
			car.Steering = strength * side;
			car.Accelerator = 1;
			car.Brakes = 0;
			
			yield return new WaitForEndOfFrame ();
		}
		
		// Steering is centred only when the car arrives. On a crash, Update sets it to 0 instead.
		car.Steering = 0;
		
		turning = false;
	}
}
