using UnityEngine;
using UnityEngine.SocialPlatforms;

public class ScoreManager : MonoBehaviour
{
	public static ScoreManager Instance;

	[Header("Leaderboard IDs")]
	public string OneWayLeaderboard;
	public string TwoWayLeaderboard;
	public string OneOnOneLeaderboard;

	[HideInInspector]
	public ILeaderboard Leaderboard;

	void Awake ()
	{
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
	}

	public void SubmitToOneWay (int score) { Submit (score, OneWayLeaderboard); }
	public void SubmitToTwoWay (int score) { Submit (score, TwoWayLeaderboard); }
	public void SubmitToOneOnOne (int score) { Submit (score, OneOnOneLeaderboard); }

	private void Submit (int score, string leaderboard)
	{
		Social.ReportScore (score, leaderboard, success => Debug.Log ("Score " + score + (success ? " submitted" : " not submitted")));
	}

	public void LoadOneWay () { Load (OneWayLeaderboard); }
	public void LoadTwoWay () { Load (TwoWayLeaderboard); }
	public void LoadOneOnOne () { Load (OneOnOneLeaderboard); }

	private void Load (string leaderboard)
	{
		Leaderboard = Social.CreateLeaderboard ();
		Leaderboard.id = leaderboard;
		Leaderboard.LoadScores (success => {});
	}

	// Draws a column of the loaded leaderboard: its title, then a row per score, each rowHeight below the one before.
	public void DrawColumn (Rect titlePosition, string title, GUIStyle titleStyle, Rect rowPosition, float rowHeight, GUIStyle rowStyle, System.Func<IScore, string> text)
	{
		if (Leaderboard == null || Leaderboard.loading)
			return;

		GUI.Label (titlePosition, title, titleStyle);
		for (int i = 0; i < Leaderboard.scores.Length; i++)
			GUI.Label (new Rect (rowPosition.x, rowPosition.y + i * rowHeight, rowPosition.width, rowPosition.height), text (Leaderboard.scores [i]), rowStyle);
	}
}
