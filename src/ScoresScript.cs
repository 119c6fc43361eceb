/*
 * Fills the score boards when loaded. The top three come from the PlayerPrefs keys "First",
 * "Second" and "Third", defaulting to 0.
 */
using UnityEngine;

public class ScoresScript : GameObj {
	public Transform FirstScore;
	public Transform SecondScore;
	public Transform ThirdScore;
	public Transform YourScore;
	public Transform YourScoreBoard;

	void Awake ()
	{
		FirstScore.GetComponent<Score>().ScoreNumber = PlayerPrefs.GetInt ("First", 0);
		SecondScore.GetComponent<Score>().ScoreNumber = PlayerPrefs.GetInt ("Second", 0);
		ThirdScore.GetComponent<Score>().ScoreNumber = PlayerPrefs.GetInt ("Third", 0);

		// -1 is what GreenNutScript writes on starting a game, and in that case the player's board
		// is hidden.
		if (LastScore != -1)
		{
			YourScoreBoard.renderer.enabled = true;
			YourScore.GetComponent<Score>().ScoreNumber = LastScore;
		}
		else
		{
			YourScoreBoard.renderer.enabled = false;
		}
	}
}
