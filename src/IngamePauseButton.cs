/*
 * On click, pauses the game via GameManager.Pause.
 */
using UnityEngine;

public class IngamePauseButton : MenuButton {
	public override void OnClick() {
		GameManager.Instance.Pause();
	}
}
