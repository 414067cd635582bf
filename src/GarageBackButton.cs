/// <summary>
/// Plays the door-close sound, activates "Main", switches the camera to the menu view and disables
/// the sibling Resume button's component.
/// </summary>
public class GarageBackButton : MenuButton {
	public override void OnClick() {
		SoundManager.Instance.PlayDoorClose();
		Menu.Activate("Main");
		
		MenuCamera.Instance.SwitchToMenu();
		
		transform.parent.FindChild("Resume").GetComponent<GarageResumeButton>().enabled = false;
	}
}
