/*
 * Gathers the Car components under CarsParent, orders them by Index, restores the last selection
 * from PlayerPrefs and lets the player cycle through cars with wraparound.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Garage : MonoBehaviour 
{
	[Header("Cars")]
	public GameObject CarsParent;
	[HideInInspector]
	public List<Car> Cars = new List<Car>();
	public int[] UpgradeCosts;
	public int MaxUpgrades;

	public int CurrentCarIndex;

	public Car CurrentCar { get { return Cars[CurrentCarIndex]; } }

	public static Garage Instance;

	void Awake ()
	{
		if (Instance == null) {
			Instance = this;
		} else {
			Destroy (gameObject);
		}
	}

	void Start ()
	{
		Car[] cars = CarsParent.GetComponentsInChildren<Car> ();

		foreach (Car c in cars) {
			Cars.Add(c);
		}

		// After sorting, a list position follows Index order, so CurrentCarIndex and UpgradeCosts
		// line up with it.
		Cars.Sort((Car a, Car b) => { return a.Index.CompareTo(b.Index);});

		//get last
		CurrentCarIndex = PlayerPrefs.GetInt(PlayerPrefsKeys.GarageSelectedCar,0);
	}
	
	void Update () 
	{
	
	}

	public void SwitchLeft ()
	{
		CurrentCarIndex--;
		
		if (CurrentCarIndex < 0) {
			// With 3 cars, index 0 goes to -1 and then wraps to 2.
			CurrentCarIndex += Cars.Count;
		}

		PlayerPrefs.SetInt (PlayerPrefsKeys.GarageSelectedCar, CurrentCarIndex);
	}
	
	public void SwitchRight ()
	{
		CurrentCarIndex++;
		
		// With 3 cars, index 2 goes to 3 and then wraps to 0.
		CurrentCarIndex %= Cars.Count;

		PlayerPrefs.SetInt (PlayerPrefsKeys.GarageSelectedCar, CurrentCarIndex);
	}

	public int UpgradeCost ()
	{
		// UpgradeCosts needs one entry per car, in sorted order.
		return UpgradeCosts [CurrentCarIndex];
	}
}
