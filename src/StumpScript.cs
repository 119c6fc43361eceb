/*
 * Destroys this stump once it is more than one StumpSize below the camera's bottom edge; the
 * camera is found by name in Start.
 */
using UnityEngine;

public class StumpScript : GameObj {
	private GameObject cam;
	
    private void Start() {
        cam = GameObject.Find("Main Camera");
    }

    private void Update() {
	    if(transform.position.y < cam.transform.position.y - cam.camera.orthographicSize - StumpSize){
	        Destroy(gameObject);
	    }
    }
}
