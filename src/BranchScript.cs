/*
 * Swaps this branch for a broken copy when the squirrel enters its trigger, then hides the intact
 * renderer so the break happens only once.
 */
using UnityEngine;

public class BranchScript : GameObj {
	public Transform BrokenBranch;
	
	private Collider2D _lastBranchCollider;
	
	public void BreakBranch() {
		if (BrokenBranch != null && renderer.enabled) {
			BrokenBranch.localScale = transform.localScale;
			Instantiate(
					BrokenBranch, 
					transform.position, 
					transform.rotation);
			renderer.enabled = false;
		}
    }
	
	private void OnTriggerEnter2D(Collider2D collider) {
        if (collider.tag == "Squirrel") {
			// BreakBranch copies the current scale onto the broken prefab before spawning it, so
			// mirrored branches break facing the same way.
			BreakBranch();
		}
    }
}
