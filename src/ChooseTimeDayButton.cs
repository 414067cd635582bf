/// <summary>
/// Records Day as the chosen time of day, then starts loading through MenuLoading.
/// </summary>
public class ChooseTimeDayButton : MenuButton {
	public override void OnClick() {
		GameInfo.Instance.TimeOfDay = TimeOfDay.Day;
		MenuLoading.Instance.Load();
	}
}
