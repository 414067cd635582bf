using UnityEngine.SocialPlatforms;

public class ChooseLeaderboardTwoWayButton : MenuButton {
	public override void OnClick() {
	}
}
