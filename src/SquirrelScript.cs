/*
 * Drives the squirrel. Input sets finalPos to the next stump on the chosen side, and a per-frame
 * lerp moves the squirrel there. The bump, tank, superman and jump states live as Animator
 * parameters. Most setters call StopAllAnimations when their state switches on or off, which
 * clears the other states. Update counts down the bump and tank timers. The class also adds score
 * and progress to ProgressBarScript, shakes the camera on branch hits and turns cones into tank
 * time.
 */
using UnityEngine;

public class SquirrelScript : GameObj {
    public Transform Progress, MainCamera;
    private const int stumpsCount = 25;

    private ProgressBarScript progress;
    private MainCameraScript mainCamera;
    
    private Animator squirrelAnimator;
    public SquirrelSoundsScript SquirrelSounds;

    private bool isRight = true;
    
    public bool Enabled;
    private float lerpSpeed;
	private Vector3 finalPos;
    public Vector3 startPos;

    /// <summary>
    /// Camera zoom, parallax scrolling and the movement lerp all key off this value; a bump blocks
    /// it even in tank or superman mode.
    /// </summary>
    public bool IsMove {
        get {
            return !IsBump && (IsJump || IsSuperman || IsTank);
        }
    }

    public float BumpTime {
		get{
			return squirrelAnimator.GetFloat("BumpTime");
        }
        // Ignored in tank or superman mode. When the value crosses zero in either direction, every
        // state is cleared first, and a bump sound plays when the bump starts. Setting 3 mid-jump
        // therefore ends the jump.
        set {
            if (!IsTank && !IsSuperman) {
                if ((squirrelAnimator.GetFloat("BumpTime") > 0) != (value > 0)) {
                    if (value > 0) {
                        SquirrelSounds.PlayRandomBump();
                    }
                    StopAllAnimations();
                }
                squirrelAnimator.SetFloat("BumpTime", value);
            }
        }
    }

    private bool IsBump {
        get {
            return (BumpTime > 0);
        }
    }

    public float TankTime {
		get{
			return squirrelAnimator.GetFloat("TankTime");
        }
        // Blocked during superman. Crossing zero clears the other states, so picking up a cone
        // cancels a running bump or jump.
        set {
            if (!IsSuperman) {
                if ((squirrelAnimator.GetFloat("TankTime") > 0) != (value > 0)) {
                    StopAllAnimations();
                }
                squirrelAnimator.SetFloat("TankTime", value);
            }
        }
    }
    private bool IsTank {
        get {
            return (TankTime > 0);
        }
    }

    public bool IsSuperman {
		get{
            return squirrelAnimator.GetBool("IsSuperman");
        }
        set {
            // lerpSpeed resets on every assignment, including false.
            lerpSpeed = 1;
		    // Only an off-to-on change ends tank time, targets x 0 at 150 units up and adds
		    // stumpsCount to the score. The TankTime write comes while IsSuperman is still false,
		    // so its own guard lets it through.
		    if (!squirrelAnimator.GetBool("IsSuperman")) {
		        if (value) {
                    if (TankTime > 0) {
                        TankTime = 0;
                    }
		            finalPos = new Vector3(0, transform.position.y + 150, 0);
                    progress.Score += stumpsCount;
		        }
		    }
            if (squirrelAnimator.GetBool("IsSuperman") != value) {
                if (value) {
                    SquirrelSounds.PlaySuperman();
                }
                StopAllAnimations();
                squirrelAnimator.SetBool("IsSuperman", value);
            }
		}
	}

    public bool IsJump {
		get{
            return squirrelAnimator.GetBool("IsJump");
        }
        set {
            // The value changes only outside superman and tank mode, and only on a real change, so
            // taps during a jump play no new jump sound.
            if (!IsSuperman && !IsTank && value != squirrelAnimator.GetBool("IsJump")) {
                if (value) {
                    SquirrelSounds.PlayRandomJump();
                }
                squirrelAnimator.SetBool("IsJump", value);
            }
        }
    }

    /// <summary>
    /// Writes the Animator parameters directly rather than through the setters, so no sounds play
    /// and the setters' zero-crossing checks do not run again.
    /// </summary>
    private void StopAllAnimations() {
        if (IsBump) {
            squirrelAnimator.SetFloat("BumpTime", 0);
        }
        if (IsTank) {
            squirrelAnimator.SetFloat("TankTime", 0);
        }
        if (IsSuperman) {
            squirrelAnimator.SetBool("IsSuperman", false);
        }
        if (IsJump) {
            squirrelAnimator.SetBool("IsJump", false);
        }
    }

	private void Awake() {
        progress = Progress.GetComponent<ProgressBarScript>();
        mainCamera = MainCamera.GetComponent<MainCameraScript>();
        squirrelAnimator = GetComponent<Animator>();
        startPos = transform.position;
		finalPos = startPos;
        // The states are set through their setters. None of these values starts a state, so no
        // sound plays.
        lerpSpeed = 0;
        BumpTime = 0;
        TankTime = 0;
        IsSuperman = false;
        IsJump = false;
	}

    private void OnGUI() {
        if (IsTank) {
            // The same rounded tank seconds are drawn twice, one pixel apart, to give the text a
            // shadow.
            GUI.Label(new Rect(Screen.width/2, Screen.height/2, 200, 200), "<color=black><size=33>" + Mathf.Round(TankTime) + "</size></color>");
            GUI.Label(new Rect(Screen.width / 2 - 1, Screen.height / 2 - 1, 200, 200), "<color=brown><size=33>" + Mathf.Round(TankTime) + "</size></color>");
        }
    }

    private void Start() {
    }

    private void Update() {
        // Pausing freezes the timers, the input handling and the movement together.
        if (IsPauseGame) {
            return;
        }
        reduceEventsTime();

        if (!IsBump) {
		    if (!IsSuperman) {
                if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.D) ||
                    Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow) ||
                    Input.GetMouseButtonDown(0)) {
	                progress.Progress += 1;
	                progress.Score += 1;
	                bool toRight = false;
	                lerpSpeed = 5;
                    // A click picks the side by screen half. D or Right arrow forces right, and A
                    // or Left arrow leaves toRight false.
                    if (Input.GetMouseButtonDown(0)) {
                        toRight = Input.mousePosition.x > Screen.width / 2;
                    }
                    if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow)) toRight = true;
                    // The target is 3.9 units out from the centre and one StumpSize (6) above the
                    // current height. The sign is set after any mirroring, so it follows the new
                    // facing.
                    float x = 3.9f;
                    float y = transform.position.y + StumpSize;
	                if (toRight != isRight) {
                        squirrelMirror();
	                }
                    IsJump = true;
					x *= (!isRight ? -1 : 1);

					finalPos = new Vector3(x, y, transform.position.z);
                }
		    }

            if (IsMove) {
                transform.position = Vector3.Lerp(transform.position, finalPos, lerpSpeed*Time.deltaTime);
                // During normal jumps lerpSpeed grows by 1 each frame, so the approach speeds up;
                // in superman it barely grows.
                lerpSpeed += !IsSuperman ? 1 : 0.001f;
                // Arrival compares rounded absolute coordinates. For finalPos (3.9, 18), the move
                // ends once |x| is at least 3.5 and |y| is at least 17.5. Using absolute values
                // lets the same test work for the left side's negative x.
                if (Mathf.RoundToInt(Mathf.Abs(transform.position.y)) >= Mathf.RoundToInt(Mathf.Abs(finalPos.y)) &&
                    Mathf.RoundToInt(Mathf.Abs(transform.position.x)) >= Mathf.RoundToInt(Mathf.Abs(finalPos.x))) {
                    if (IsJump) {
                        IsJump 	= false;
                    }
                    if (IsSuperman) {
                        IsSuperman = false;
                    }
                    lerpSpeed = 0;
                }
		    }
        }
    }

    private void squirrelMirror() {
		isRight = !isRight;
        // Mirrors the sprite by negating its x scale.
        transform.localScale = new Vector3(transform.localScale.x*-1, transform.localScale.y, transform.localScale.z);
    }

    private void reduceEventsTime() {
        if (IsBump) {
            BumpTime -= Time.deltaTime;
        }
        if (IsTank) {
            TankTime -= Time.deltaTime;
        }
    }

	/// <summary>
	/// Holds the last branch that caused a bump, so touching the same branch collider again does
	/// not bump a second time.
	/// </summary>
	private Collider2D _lastBranchCollider;

    private void OnTriggerEnter2D(Collider2D collider) {
        if (collider.tag == "BranchLeft" || collider.tag == "BranchRight") {
            if (!IsTank) {
                SquirrelSounds.PlayBoom();
            } else {
                SquirrelSounds.PlayIronBoom();
            }
			
			// Tank and superman mode play a sound but pass through branches without a bump.
			if(!IsTank && !IsSuperman){
				if( _lastBranchCollider == null || _lastBranchCollider != collider){
					mainCamera.BranchBumpSize = 10;
					BumpTime = 3;
					_lastBranchCollider = collider;
				}
			}
        }
        if (collider.tag == "Cone") {
            // Tank time stacks: two cones give 10 seconds. The cone instance is only hidden.
            TankTime += 5;
            collider.renderer.enabled = false;
        }
    }
}
