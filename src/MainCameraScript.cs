/*
 * Follows the squirrel each frame by lerping toward a point lift units above it and distance units
 * in front of it. While BranchBumpSize counts down, the camera's x target jitters left and right.
 * The view zooms in slightly while the squirrel moves and eases back when it stops.
 */
using UnityEngine;

public class MainCameraScript : GameObj {
    public Transform Squirrel;
	public int BranchBumpSize;
	
	private SquirrelScript squirrelScript;
    private bool isRightBumpMove = true;
    private float lift = 7, distance = -10;
    private float speedCam = 15;

    private float zoomSize = 11;
    private float startZoomSize = 11.5f;

    private void Awake() {
        squirrelScript = Squirrel.GetComponent<SquirrelScript>();
    }

    private void Update() {
		float bumpRate = 0;
		if (BranchBumpSize > 0) {
			// Each frame flips the sign and uses one step less. With BranchBumpSize 10 and
			// deltaTime 0.02, the x target goes 6, -5.4, 4.8, and so on for ten frames, then stays
			// at 0.
			bumpRate = Time.deltaTime * (BranchBumpSize--) * (!isRightBumpMove ? -1 : 1) * 30;
			isRightBumpMove = !isRightBumpMove;
		}
		
        transform.position = Vector3.Lerp(transform.position,
                                          new Vector3(bumpRate, Squirrel.position.y + lift, Squirrel.position.z + distance),
                                          Time.deltaTime * speedCam);
        if (squirrelScript.IsMove) {
            camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, zoomSize, Time.deltaTime / 3);
        } else {
            camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, startZoomSize, Time.deltaTime / 3);
        }
    }
}
