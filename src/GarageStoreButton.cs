using UnityEngine;

/// <summary>
/// On click, plays the coin sound and opens the "Store" menu.
/// </summary>
public class GarageStoreButton : MenuButton {
	public override void OnClick() {
		SoundManager.Instance.PlayCoin();
		Menu.Activate("Store");
	}
}
