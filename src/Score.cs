/*
 * Draws an integer as a row of digit objects. Setting ScoreNumber first removes the old digits
 * found by tag, then clones one assigned digit transform per decimal character.
 */
using UnityEngine;

public class Score : MonoBehaviour {
	public Transform Zero;
	public Transform One;
	public Transform Two;
	public Transform Three;
	public Transform Four;
	public Transform Five;
	public Transform Six;
	public Transform Seven;
	public Transform Eight;
	public Transform Nine;

	private int scoreNumber;

	public int ScoreNumber
	{
		get {
			return scoreNumber;
		}
		set {
			DestroyScoreView ();
			BuildScoreView (value);
			scoreNumber = value;
		}
	}

	/// <summary>
	/// Finds objects tagged with this object's tag plus "Number", so the digit clones must carry
	/// that tag to be cleared. The search runs before BuildScoreView, so new clones are not caught.
	/// </summary>
	private void DestroyScoreView()
	{
		GameObject[] children = GameObject.FindGameObjectsWithTag(tag+"Number");
		foreach (GameObject child in children) {
			Destroy(child);
		}
	}

	private void BuildScoreView (int Number)
	{
		string StringNumber = Number.ToString ();
		for (int i = 0; i < StringNumber.Length; i++) {
			// Each character maps to a transform; for 305, the digits 3, 0 and 5 are placed at
			// x+0, x+0.5 and x+1.0.
			int Digit = int.Parse (StringNumber.Substring(i, 1));
			Transform transformToUse = Zero;
			switch (Digit)
			{
			case 0: transformToUse = Zero; break;
			case 1: transformToUse = One; break;
			case 2: transformToUse = Two; break;
			case 3: transformToUse = Three; break;
			case 4: transformToUse = Four; break;
			case 5: transformToUse = Five; break;
			case 6: transformToUse = Six; break;
			case 7: transformToUse = Seven; break;
			case 8: transformToUse = Eight; break;
			case 9: transformToUse = Nine; break;
			}

			// Sets the scale on the source transform itself, to 0.9 times this object's scale,
			// before cloning it.
			transformToUse.localScale = new Vector3(
				transform.localScale.x * 0.9f,
				transform.localScale.y * 0.9f,
				transform.localScale.z * 0.9f);
			Instantiate(
				transformToUse, 
				new Vector3(transform.position.x + (i * 0.5f), transform.position.y, transform.position.z), 
				transform.rotation);
		}
	}
}
