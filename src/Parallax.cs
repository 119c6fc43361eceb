/*
 * Scrolls this renderer's texture vertically while the squirrel moves, by Speed/100 units per
 * second; it finds the squirrel by name in Start.
 */
using UnityEngine;

public class Parallax : GameObj {
	public float Speed;
	
	private GameObject squirrel;
	private SquirrelScript squirrelScript;
	
	void Start () {
		squirrel = GameObject.Find("Squirrel");
		squirrelScript = squirrel.GetComponent<SquirrelScript>();
	}
	
	void Update () {
		if (squirrelScript.IsMove) {
			renderer.material.mainTextureOffset += new Vector2(0, Speed * Time.deltaTime/100);
		}
    }
}
