using UnityEngine;

public class ScoresScript : GameObj {
	public Transform FirstScore;
	public Transform SecondScore;
	public Transform ThirdScore;
	public Transform YourScore;
	public Transform YourScoreBoard;

	void Awake ()
	{
		var firstScoreScript = FirstScore.GetComponent<Score>();
		firstScoreScript.ScoreNumber = PlayerPrefs.GetInt ("First", 0);
		var secondScoreScript = SecondScore.GetComponent<Score>();
		secondScoreScript.ScoreNumber = PlayerPrefs.GetInt ("Second", 0);
		var thirdScoreScript = ThirdScore.GetComponent<Score>();
		thirdScoreScript.ScoreNumber = PlayerPrefs.GetInt ("Third", 0);

		// LastScore is -1 when a round was started from the title screen and no score has been set
		// since.
		if (LastScore != -1)
		{
			YourScoreBoard.renderer.enabled = true;
			var yourScoreScript = YourScore.GetComponent<Score>();
			yourScoreScript.ScoreNumber = LastScore;
		}
		else
		{
			YourScoreBoard.renderer.enabled = false;
		}
	}
}
