/*
 * Draws an unlock button only for a locked car, styled as enabled or disabled depending on whether
 * cash covers the car's cost. A click with enough funds, while the menu is not loading, deducts
 * the cost, saves the car as unlocked in PlayerPrefs and clears its Locked flag.
 */
using UnityEngine;

public class GarageUnlockButton : MenuControl {
	public GUIStyle EnabledStyle;
	public GUIStyle DisabledStyle;
	public Rect Position;

	public override void Draw() {
		Car car = Garage.Instance.CurrentCar;
		
		if (!car.Locked) {
			return;
		}
		
		bool hasFunds = StoreManager.Instance.Cash >= car.Cost;

		GUIStyle style = hasFunds ? EnabledStyle : DisabledStyle;
		if (GUI.Button(Position, string.Empty, style) && hasFunds && !Menu.Loading) {
			SoundManager.Instance.PlayCoin();
			StoreManager.Instance.RemoveFunds(car.Cost);

			PlayerPrefs.SetInt(PlayerPrefsKeys.CarLocked(car), 0);
			PlayerPrefs.Save();

			car.Locked = false;
		}
	}
}
