using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
	public static GameManager Instance;

	[Header("Race")]
	public float TimeLimit;
	public float HighspeedMinimumSpeed;
	public float OppositeMinimumSpeed;
	public string MenuScene = "Menu";

	[Header("Score")]
	public float DistanceFactor;
	public float HighspeedFactor;
	public float OvertakesFactor;
	public float OppositeFactor;
	public float OpponentFactor;
	[Tooltip("Cash earned per point of score.")]
	public float ScoreFactor;

	[HideInInspector]
	public bool GameOver;
	[HideInInspector]
	public bool Paused;
	[HideInInspector]
	public float Distance;
	[HideInInspector]
	public float Highspeed;
	[HideInInspector]
	public int Overtakes;
	[HideInInspector]
	public float Opposite;
	[HideInInspector]
	public float InfrontOfOpponent;
	[HideInInspector]
	public float RemainingTime;

	private float startDistance;
	private List<GameObject> overtaken = new List<GameObject>();

	public float Score
	{
		get
		{
			return Distance * DistanceFactor + Highspeed * HighspeedFactor + Overtakes * OvertakesFactor +
				Opposite * OppositeFactor + InfrontOfOpponent * OpponentFactor;
		}
	}

	void Awake ()
	{
		Instance = this;
		RemainingTime = TimeLimit;
	}

	void Start ()
	{
		startDistance = Car.PlayerInstance.transform.position.z;
	}

	void Update ()
	{
		if (GameOver || Paused)
			return;

		Car player = Car.PlayerInstance;
		Distance = player.transform.position.z - startDistance;

		if (IsHighspeed ())
			Highspeed += Time.deltaTime;

		foreach (GameObject traffic in Track.Instance.SpawnedTraffic) {
			if (!traffic.GetComponent<Car> ().ReverseDirection && !overtaken.Contains (traffic) &&
				traffic.transform.position.z < player.transform.position.z) {
				overtaken.Add (traffic);
				Overtakes++;
			}
		}

		if (GameInfo.Instance.GameType == GameType.TwoWay &&
			player.transform.position.x + player.Model.collider.bounds.extents.x < 0 && player.Speed >= OppositeMinimumSpeed)
			Opposite += Time.deltaTime;

		if (GameInfo.Instance.GameType == GameType.OneOnOne && player.transform.position.z > Car.OpponentInstance.transform.position.z)
			InfrontOfOpponent += Time.deltaTime;

		RemainingTime -= Time.deltaTime;
		if (RemainingTime <= 0) {
			RemainingTime = 0;
			Over ();
		}
	}

	public bool IsHighspeed ()
	{
		return Car.PlayerInstance.Speed >= HighspeedMinimumSpeed;
	}

	public void Over ()
	{
		GameOver = true;

		StoreManager.Instance.AddFunds (Mathf.RoundToInt (Score * ScoreFactor));
		GameOverLeaderboardsButton.Score = Mathf.RoundToInt (Score);

		Menu.Instance.Activate ("Game Over");
	}

	public void Pause ()
	{
		Paused = true;
		Time.timeScale = 0;
		Menu.Instance.Activate ("Pause");
	}

	public void Unpause ()
	{
		Paused = false;
		Time.timeScale = 1;
		Menu.Instance.Activate ("Ingame");
	}

	public void Restart ()
	{
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel);
	}

	public void Quit ()
	{
		Time.timeScale = 1;
		GameInfo.Instance.ShowGarage = true;
		Application.LoadLevel (MenuScene);
	}
}
