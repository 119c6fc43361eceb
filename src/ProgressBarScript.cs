/*
 * Runs the energy bar, the score and the pause menu. Progress drains each frame and rises when the
 * squirrel jumps. Below zero the run ends: the score is saved into the high-score table and the
 * main menu loads. At 100 Progress drops to 65 and the squirrel enters superman mode. OnGUI
 * rebuilds every rect from the current screen size on each call and draws either the pause button
 * or the pause menu, depending on the shared IsPauseGame flag.
 */
using UnityEngine;

public class ProgressBarScript : GameObj {
    public Transform Squirrel;
	private const int intermediateMenuLogoWidth = 300,
                      pauseLogoWidth = 60,
                      progressBarLogoWidth = 40;
	private SquirrelScript squirrel;

	public Texture intermediateMenu, pauseLogo;
    private Rect intermediateMenuLocation, resumeButtonMenuLocation, scoreLabelMenuLocation, mainMenuButtonMenuLocation, pauseLocation;

    private float progressBarHeight = 45;
    public float Progress;
    public Texture progressBackground;
    private Rect progressBarLocation;

    public Texture pufikHead, supermanLogo, owlLogo;
    private Rect supermanLogoLocation, owlLogoLocation;

    public int Score;
    public Texture ScoreTexture;
    private Rect yourScoreLocation;

    private float border;
    private float progressReduceSpeed;
    private float onePercent;
    private float timeStartGame;
    private const float startReduceSpeed = 0, finishReduceSpeed = 0.04f;

    private float gameTime {
        get {
            return Time.time - timeStartGame;
        }
    }

    private GUIStyle pauseButtonStyle;

    private void Awake() {
        squirrel = Squirrel.GetComponent<SquirrelScript>();
        // border still has its default of 0 here, so on a 1000-pixel-wide screen one percent is 10
        // pixels.
        onePercent = (Screen.width - border*2) / 100;
        Progress = 20;
        Score = 0;
        progressReduceSpeed = startReduceSpeed;
        timeStartGame = Time.time;
        pauseButtonStyle = new GUIStyle();
    }

    private void Update() {
        if (!IsPauseGame) {
            // The drain is an amount per frame, not per second. Below finishReduceSpeed it is
            // recomputed from the score: with Score 50 and deltaTime 0.02 it is 0.02 per frame,
            // and with Score 0 there is no drain at all. Once it reaches 0.04 it only creeps
            // upward.
            if (progressReduceSpeed < finishReduceSpeed) {
                progressReduceSpeed = 0.02f * Score * Time.deltaTime;
            }
            else {
                progressReduceSpeed += 0.0003f * Time.deltaTime;
            }
            Progress -= progressReduceSpeed;
        }
        // This check runs even while paused.
        if (Progress < 0) {
            DeadSquirrel();
        }
        // The IsSuperman setter adds stumpsCount to the score and launches the squirrel upward.
        if (Progress >= 100) {
            Progress = 65;
            squirrel.IsSuperman = true;
        }
    }

    /// <summary>
    /// LastScore is static, so it outlives the level load. The score is merged into the saved table
    /// before the fields are reset.
    /// </summary>
    private void DeadSquirrel() {
        LastScore = Score;
	    changeScore();
        Progress = 0;
        Score = 0;
        Application.LoadLevel("MainMenu");
    }

    private void OnGUI() {
        intermediateMenuLocation = new Rect(Screen.width / 2 - 150, 0, intermediateMenuLogoWidth, 300);
        resumeButtonMenuLocation = new Rect(Screen.width / 2 - 150, 0, 300, 100);
        scoreLabelMenuLocation = new Rect(Screen.width / 2, 120, 300, 100);
        mainMenuButtonMenuLocation = new Rect(Screen.width / 2 - 150, 200, 300, 100);

        pauseLocation = new Rect(Screen.width - pauseLogoWidth, -5, pauseLogoWidth, 80);
        progressBarLocation = new Rect(border, Screen.height - border - progressBarHeight, Screen.width - border * 2, progressBarHeight);
        owlLogoLocation = new Rect(border, Screen.height - border - progressBarHeight, 24, 40);
        supermanLogoLocation = new Rect((Screen.width - border * 2) - 24, Screen.height - border - progressBarHeight, 24, 40);
        yourScoreLocation = new Rect(0, -5, 200, 80);

        if (!IsPauseGame) {
            if (GUI.Button(pauseLocation, pauseLogo, pauseButtonStyle)) {
                IsPauseGame = !IsPauseGame;
            }
            GUI.DrawTexture(yourScoreLocation, ScoreTexture);
            GUI.Label(new Rect(85, 32, 120, 55), "<color=green><size=26>" + Score + "</size></color>");
        }
        else {
            GUI.DrawTexture(intermediateMenuLocation, intermediateMenu);
            GUI.Label(scoreLabelMenuLocation, "<color=green><size=30>" + Score + "</size></color>");
            // The menu buttons are hit-tested by hand against the raw mouse-down event. Resume
            // covers y 0–100 and main menu covers y 200–300, so one click never hits both.
            Event e = Event.current;
	        if (e.type == EventType.MouseDown) {
	            if (resumeButtonMenuLocation.Contains(e.mousePosition)) {
                    IsPauseGame = !IsPauseGame;
	            }
	            if (mainMenuButtonMenuLocation.Contains(e.mousePosition)) {
                    // The pause is cleared before leaving so the static flag is not still true in
                    // the next scene.
                    IsPauseGame = !IsPauseGame;
	                DeadSquirrel();
	            }
	        }
        }
        GUI.DrawTexture(progressBarLocation, progressBackground);
        GUI.DrawTexture(owlLogoLocation, owlLogo);
        GUI.DrawTexture(supermanLogoLocation, supermanLogo);
        // Centres the head icon on Progress percent of the bar. At Progress 20 on a
        // 1000-pixel-wide screen, x = 200 - 22.5 = 177.5.
        GUI.DrawTexture(new Rect(Progress * onePercent - progressBarHeight / 2 + border, progressBarLocation.yMin, progressBarHeight, progressBarHeight), pufikHead);
    }
     
	/// <summary>
	/// Inserts Score into the sorted three-slot table and shifts lower entries down. With stored
	/// values 50, 30, 10 and Score 40, the first slot is skipped, the second becomes 40 and max
	/// holds 30, then the third becomes 30. A score equal to an entry is not inserted, because the
	/// comparison is strict.
	/// </summary>
	private void changeScore() {
	    int max = -1;
	    for (int i = 0; i < ScoresCount; ++i) {
	        if (max > PlayerPrefs.GetInt(Scores[i], 0) ||
	            Score > PlayerPrefs.GetInt(Scores[i], 0) && max == -1) {
	            int scoreValue = (max != -1) ? max : Score;
	            if (i != ScoresCount - 1) {
	                // The last slot's old value is not carried on; it simply drops off the table.
	                max = PlayerPrefs.GetInt(Scores[i]);
	            }
	            PlayerPrefs.SetInt(Scores[i], scoreValue);
            }
	    }
	}
}
