/*
 * Spins this object every frame and starts the game when it is clicked. A left click while the
 * cursor is over it sets LastScore to -1, flips the owl animator's "IsStartGame" flag, plays the
 * sound and starts a one-second countdown. When the countdown drops below zero, the "Game" level
 * loads.
 */
using UnityEngine;

public class GreenNutScript : GameObj {
	public Transform Owl;

	private bool arrowOnObject;
	private float rotationStep;
	private Vector3 rotationVector;
	private Animator owlAnimator;
	private const float AngryOwlDelay = 1f;
	private float AngryOwlTime;
	
	void Start ()
	{
		// Fixed from the first frame's delta, so the spin rate depends on that frame: a delta of
		// 0.02 gives 20 units.
		rotationStep = Time.deltaTime * 1000;
		rotationVector = new Vector3(0, 0, rotationStep);
		owlAnimator = Owl.GetComponent<Animator>();
		audio.Play();
	}
	
	void Update ()
	{
		// Steps from the rotation quaternion's x, y and z toward rotationVector by this frame's
		// delta, and applies the result as the frame's rotation.
		transform.Rotate(Vector3.Lerp(new Vector3(
			transform.rotation.x, 
			transform.rotation.y, 
			transform.rotation.z), 
			rotationVector, 
			Time.deltaTime));
		if (Input.GetMouseButtonDown (0) && arrowOnObject)
		{
			LastScore = -1;
			AngryOwlTime = AngryOwlDelay;
			owlAnimator.SetBool("IsStartGame", true);
			audio.Play();
		}

		if (AngryOwlTime > 0)
		{
			AngryOwlTime -= Time.deltaTime;
		}

		// Exactly zero never triggers this, and the value stays 0 until a click sets it.
		if (AngryOwlTime < 0)
		{
			Application.LoadLevel("Game");
			owlAnimator.SetBool("IsStartGame", false);
		}
	}

	void OnMouseEnter ()
	{
		arrowOnObject = true;
	}

	void OnMouseExit ()
	{
		arrowOnObject = false;	
	}
}
