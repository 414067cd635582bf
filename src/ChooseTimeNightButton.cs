/// <summary>
/// Records Night as the chosen time of day, then starts loading through MenuLoading.
/// </summary>
public class ChooseTimeNightButton : MenuButton {
	public override void OnClick() {
		GameInfo.Instance.TimeOfDay = TimeOfDay.Night;
		MenuLoading.Instance.Load();
	}
}
