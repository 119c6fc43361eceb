/*
 * Passes "My record is N points" to TwitterShare on a left click, or an empty string when the
 * "First" record is 0.
 */
using UnityEngine;

public class TwitterScript : GameObj {
	void OnMouseOver ()
	{
		if (Input.GetMouseButtonDown(0)) {
			TwitterShare (
				(PlayerPrefs.GetInt ("First", 0) != 0) ?
					"My record is " + PlayerPrefs.GetInt ("First", 0) + " points" : string.Empty
				);
		}
	}
}
