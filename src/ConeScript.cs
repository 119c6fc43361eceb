/*
 * Turns the cone every frame, with the z step scaled by frame time.
 */
using UnityEngine;

public class ConeScript : MonoBehaviour {
	private const float rotationRate = 15;

	private void Update() {
		transform.Rotate(new Vector3(transform.rotation.x, transform.rotation.y, transform.rotation.z + Time.deltaTime * rotationRate));
    }
}
