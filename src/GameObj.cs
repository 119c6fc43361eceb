/*
 * Base class for the game's scripts. It holds the shared game texts, the stump and squirrel sizes,
 * and the three high-score keys. IsPauseGame and LastScore are static, so every subclass instance
 * sees one value, and the values survive level loads. The two share methods build a dialog query
 * string and pass it to the platform URL opener.
 */
using UnityEngine;

public class GameObj : MonoBehaviour {
	public const string GameName = "My Nuts";
    public const string GamePictureURL = "http://mynuts-game.example/wp-content/uploads/2014/04/Icon200200_1.png";
    public const string GameLink = "http://mynuts-game.example/my-nuts/";
    public const string GameDescription = "My nuts. Recognized as the best arcade game in 2015! Make your record!";
	
    private const string FacebookAppId = "YOUR_FACEBOOK_APP_ID";
	private const string FacebookUrl = "http://www.facebook.com/dialog/feed";
	private const string TwitterUrl = "http://twitter.com/intent/tweet";
	
    protected const float StumpSize = 6;
    protected const float HalfStumpSize = StumpSize/2;
    protected const float SquirrelWidth = 0.9f;

    protected const int ScoresCount = 3;
    /// <summary>
    /// High-score keys in rank order; ScoresCount must equal this length, because
    /// ProgressBarScript.changeScore walks exactly that many slots.
    /// </summary>
    protected string[] Scores = { "First", "Second", "Third" };

    public static bool IsPauseGame;
    public static int LastScore = -1;
											
	/// <summary>
	/// Every value except app_id is URL-escaped before the parts are joined.
	/// </summary>
	public static void FacebookShare (string caption) {
        Application.OpenURL (FacebookUrl + (
			"?app_id=" + FacebookAppId +
			"&link=" + WWW.EscapeURL(GameLink) +
			"&picture=" + WWW.EscapeURL(GamePictureURL) +
			"&name=" + WWW.EscapeURL(GameName) +
			"&caption=" + WWW.EscapeURL(caption) +
			"&description=" + WWW.EscapeURL(GameDescription) +
			"&redirect_uri=" + WWW.EscapeURL(FacebookUrl)));
	}
	public static void TwitterShare (string caption) {
		Application.OpenURL (TwitterUrl + (
			"?text=" + WWW.EscapeURL (GameDescription + caption) +
			"&url=" + WWW.EscapeURL (GameLink) +
			"&related=" + WWW.EscapeURL ("https://twitter.com/SampleDeveloper") +
			"&lang=" + WWW.EscapeURL ("EN")
			));
	}
}
