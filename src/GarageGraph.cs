/*
 * Draws the garage upgrade panel for the current car as four stacked rows: speed, acceleration,
 * handling and brakes. Each row has a tinted box, an upgrade button, two bars and a label. The
 * bars show the car's base rating for that stat and its upgrade level, and the speed row also
 * shows the resulting top speed. Buying an upgrade deducts Garage.UpgradeCost from the store,
 * raises that stat's level by one and writes it to PlayerPrefs at once. Row n sits at Y + n *
 * (Height + Margin), and every element inside a row is offset from X and that row's top.
 */
using UnityEngine;

public class GarageGraph : MenuControl {
	public Color BackgroundColor = Color.white;
	public GUIStyle BackgroundStyle;
	/// <summary>
	/// Origin and size of the first row; each later row is shifted down by Height + Margin.
	/// </summary>
	public float X;
	public float Y;
	public float Width;
	public float Height;
	/// <summary>
	/// Vertical gap between rows, e.g. Y 100, Height 60 and Margin 10 put the rows at 100, 170, 240
	/// and 310.
	/// </summary>
	public float Margin;
	public GUIStyle ButtonStyle;
	/// <summary>
	/// This and the other Rect fields below are offsets from a row's top-left corner (X, top), not
	/// screen positions.
	/// </summary>
	public Rect ButtonPosition;
	public GUIStyle LabelStyle;
	public Rect LabelPosition;
	public GUIStyle LevelStyle;
	public Rect LevelPosition;
	/// <summary>
	/// Added to every level bar, so a stat rated 0 still shows a bar this wide.
	/// </summary>
	public float MinLevelWidth;
	public GUIStyle UpgradeStyle;
	public Rect UpgradePosition;
	public GUIStyle SpeedReadoutStyle;
	public Rect SpeedReadoutPosition;
	
	public override void Draw() {
		Car car = Garage.Instance.CurrentCar;
		Color guiColor = GUI.color;
		float top;
		// One price serves all four stats, and the same cost is deducted whichever row is bought.
		bool hasFunds = StoreManager.Instance.Cash >= Garage.Instance.UpgradeCost();
		bool reachedMax = false;
		// Locked cars get empty row boxes, while unlocked cars show the upgrade price in every
		// row.
		string boxLabel = car.Locked ? string.Empty : "$" + Garage.Instance.UpgradeCost().ToString("#0");

		GUI.color = BackgroundColor;
		// Multiplying by 0 keeps the first row on the same formula as the other three.
		top = Y + (Height + Margin) * 0;
		GUI.Box(new Rect(X, top, Width, Height), boxLabel, BackgroundStyle);
		// Reset to white so the button, bars and labels are not tinted with the row background
		// color.
		GUI.color = Color.white;
		
		reachedMax = car.SpeedLevel >= Garage.Instance.MaxUpgrades;
		// The short-circuit means GUI.Button is only called, and so only drawn, when the car is
		// unlocked, affordable and below MaxUpgrades.
		if (!car.Locked && hasFunds && !reachedMax && GUI.Button(new Rect(X + ButtonPosition.x, top + ButtonPosition.y, ButtonPosition.width, ButtonPosition.height), string.Empty, ButtonStyle)) {
			SoundManager.Instance.PlayClick();
			SoundManager.Instance.PlayUpgrade();
			// hasFunds, computed above for this same cost, already showed that the cash covers it.
			StoreManager.Instance.RemoveFunds(Garage.Instance.UpgradeCost());
			car.SpeedLevel += 1;

			// Saved straight away under a per-car key, so the new level persists even if the game
			// ends before the next save.
			PlayerPrefs.SetInt(PlayerPrefsKeys.CarSpeedLevel(car), car.SpeedLevel);
			PlayerPrefs.Save();
		}
		
		// The bars are drawn after the button, so a purchase shows the raised level in the same
		// frame.
		Graph(top, car.SpeedGraph, car.SpeedLevel);
		
		// Top speed is the base plus the per-upgrade bonus times the level, then scaled, e.g. base
		// 50, 2 per upgrade, level 5 and a factor of 3 give 180 km/h.
		string speed = ((car.MaximumSpeed + car.SpeedLevel * car.MaximumSpeedPerUpgrade) * Global.SpeedFactor).ToString("#0") + " km/h";
		GUI.Label(new Rect(X + SpeedReadoutPosition.x, top + SpeedReadoutPosition.y, SpeedReadoutPosition.width, SpeedReadoutPosition.height), speed, SpeedReadoutStyle);
		GUI.Label(new Rect(X + LabelPosition.x, top + LabelPosition.y, LabelPosition.width, LabelPosition.height), "SPEED", LabelStyle);
		
		GUI.color = BackgroundColor;
		top = Y + (Height + Margin) * 1;
		GUI.Box(new Rect(X, Y + (Height + Margin) * 1, Width, Height), boxLabel, BackgroundStyle);
		GUI.color = Color.white;
		
		// The remaining rows repeat the speed row's steps, each with its own level, PlayerPrefs
		// key and graph value.
		reachedMax = car.AccelerationLevel >= Garage.Instance.MaxUpgrades;
		if (!car.Locked && hasFunds && !reachedMax && GUI.Button(new Rect(X + ButtonPosition.x, top + ButtonPosition.y, ButtonPosition.width, ButtonPosition.height), string.Empty, ButtonStyle)) {
			SoundManager.Instance.PlayClick();
			SoundManager.Instance.PlayUpgrade();
			StoreManager.Instance.RemoveFunds(Garage.Instance.UpgradeCost());
			car.AccelerationLevel += 1;

			PlayerPrefs.SetInt(PlayerPrefsKeys.CarAccelerationLevel(car), car.AccelerationLevel);
			PlayerPrefs.Save();
		}
		
		Graph(top, car.AccelerationGraph, car.AccelerationLevel);
		GUI.Label(new Rect(X + LabelPosition.x, top + LabelPosition.y, LabelPosition.width, LabelPosition.height), "ACCELERATION", LabelStyle);
		
		GUI.color = BackgroundColor;
		top = Y + (Height + Margin) * 2;
		GUI.Box(new Rect(X, Y + (Height + Margin) * 2, Width, Height), boxLabel, BackgroundStyle);
		GUI.color = Color.white;
		
		reachedMax = car.HandlingLevel >= Garage.Instance.MaxUpgrades;
		if (!car.Locked && hasFunds && !reachedMax && GUI.Button(new Rect(X + ButtonPosition.x, top + ButtonPosition.y, ButtonPosition.width, ButtonPosition.height), string.Empty, ButtonStyle)) {
			SoundManager.Instance.PlayClick();
			SoundManager.Instance.PlayUpgrade();
			StoreManager.Instance.RemoveFunds(Garage.Instance.UpgradeCost());
			car.HandlingLevel += 1;

			PlayerPrefs.SetInt(PlayerPrefsKeys.CarHandlingLevel(car), car.HandlingLevel);
			PlayerPrefs.Save();
		}
		
		Graph(top, car.HandlingGraph, car.HandlingLevel);
		GUI.Label(new Rect(X + LabelPosition.x, top + LabelPosition.y, LabelPosition.width, LabelPosition.height), "HANDLING", LabelStyle);
		
		GUI.color = BackgroundColor;
		top = Y + (Height + Margin) * 3;
		GUI.Box(new Rect(X, Y + (Height + Margin) * 3, Width, Height), boxLabel, BackgroundStyle);
		GUI.color = Color.white;
		
		reachedMax = car.BrakesLevel >= Garage.Instance.MaxUpgrades;
		if (!car.Locked && hasFunds && !reachedMax && GUI.Button(new Rect(X + ButtonPosition.x, top + ButtonPosition.y, ButtonPosition.width, ButtonPosition.height), string.Empty, ButtonStyle)) {
			SoundManager.Instance.PlayClick();
			SoundManager.Instance.PlayUpgrade();
			StoreManager.Instance.RemoveFunds(Garage.Instance.UpgradeCost());
			car.BrakesLevel += 1;

			PlayerPrefs.SetInt(PlayerPrefsKeys.CarBrakingLevel(car), car.BrakesLevel);
			PlayerPrefs.Save();
		}
		
		Graph(top, car.BrakesGraph, car.BrakesLevel);
		GUI.Label(new Rect(X + LabelPosition.x, top + LabelPosition.y, LabelPosition.width, LabelPosition.height), "BRAKES", LabelStyle);
		
		// Restores the caller's GUI color, which was overwritten above by BackgroundColor and
		// white.
		GUI.color = guiColor;
	}
	
	/// <summary>
	/// Draws two bars that grow leftward from the right edge: one sized by the base rating out of
	/// 5, and one inside it sized by the upgrade count.
	/// </summary>
	private void Graph(float top, int level, int upgrade) {
		// For example, LevelPosition.width 200, level 3 and MinLevelWidth 10 give 200 * 3 / 5 + 10
		// = 130.
		float amount = LevelPosition.width * level/5 + MinLevelWidth;
		// Shifting x by the unused width anchors the bar to the right edge of LevelPosition.
		GUI.Box(new Rect(X + LevelPosition.x + (LevelPosition.width - amount), top + LevelPosition.y, amount, LevelPosition.height), string.Empty, LevelStyle);

		// Half the level bar is always shown, and each upgrade adds an equal share of the other
		// half; with amount 130, MaxUpgrades 5 and 2 upgrades this gives 65 + 13 * 2 = 91.
		float upgradeAmount = amount/2 + amount/2/Garage.Instance.MaxUpgrades * upgrade;
		// Right-aligned within UpgradePosition in the same way as the level bar.
		GUI.Box(new Rect(X + UpgradePosition.x + (UpgradePosition.width - upgradeAmount), top + UpgradePosition.y, upgradeAmount, UpgradePosition.height), string.Empty, UpgradeStyle);
	}
}
