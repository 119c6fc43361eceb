/*
 * Left-clicking this object shares the saved top score, or an empty caption if none is stored.
 */
using UnityEngine;

public class FacebookScript : GameObj {
	private void OnMouseOver() {
        if (Input.GetMouseButtonDown(0)) {
            FacebookShare((PlayerPrefs.GetInt("First", 0) != 0) ? "My record is " + PlayerPrefs.GetInt("First", 0) + " points" : string.Empty);
        }
    }
}
