/*
 * Plays the squirrel's sound effects through the AudioSource on this object. Jump clips go through
 * playSound, which replaces the source's clip. Bumps, booms and the superman sound use
 * PlayOneShot, which leaves the assigned clip alone. The random jump and bump pickers do nothing
 * while the source reports it is playing, so rapid taps do not restart sounds.
 */
using UnityEngine;

public class SquirrelSoundsScript : MonoBehaviour {
    /// <summary>
    /// These clips are set in the inspector. The numbered groups must match the switch cases and
    /// random ranges below: 26 jumps, 8 basic jumps and 3 bumps.
    /// </summary>
    public AudioClip Boom, IronBoom,
                     Bump1, Bump2, Bump3,
                     BasicJump1, BasicJump2, BasicJump3, BasicJump4, BasicJump5, BasicJump6, BasicJump7, BasicJump8,
                     Jump1, Jump2, Jump3, Jump4, Jump5, Jump6, Jump7, Jump8, Jump9, Jump10, Jump11, Jump12, Jump13, Jump14, Jump15, Jump16,
                     Jump17, Jump18, Jump19, Jump20, Jump21, Jump22, Jump23, Jump24, Jump25, Jump26, Superman1, OwlAngryCry;
                    
	/// <summary>
	/// Volume is set back to 1 on every call, before Play starts the newly assigned clip.
	/// </summary>
	private void playSound(AudioClip sound) {
        audio.clip = sound;
        audio.volume = 1;
        audio.Play();
    }

    private void PlayJump(int jumpNum) {
        // A number outside 1–26 matches no case and plays nothing.
        switch (jumpNum) {
            case 1:
                playSound(Jump1);
                break;
            case 2:
                playSound(Jump2);
                break;
            case 3:
                playSound(Jump3);
                break;
            case 4:
                playSound(Jump4);
                break;
            case 5:
                playSound(Jump5);
                break;
            case 6:
                playSound(Jump6);
                break;
            case 7:
                playSound(Jump7);
                break;
            case 8:
                playSound(Jump8);
                break;
            case 9:
                playSound(Jump9);
                break;
            case 10:
                playSound(Jump10);
                break;
            case 11:
                playSound(Jump11);
                break;
            case 12:
                playSound(Jump12);
                break;
            case 13:
                playSound(Jump13);
                break;
            case 14:
                playSound(Jump14);
                break;
            case 15:
                playSound(Jump15);
                break;
            case 16:
                playSound(Jump16);
                break;
            case 17:
                playSound(Jump17);
                break;
            case 18:
                playSound(Jump18);
                break;
            case 19:
                playSound(Jump19);
                break;
            case 20:
                playSound(Jump20);
                break;
            case 21:
                playSound(Jump21);
                break;
            case 22:
                playSound(Jump22);
                break;
            case 23:
                playSound(Jump23);
                break;
            case 24:
                playSound(Jump24);
                break;
            case 25:
                playSound(Jump25);
                break;
            case 26:
                playSound(Jump26);
                break;
        }
    }

    private void PlayBasicJump(int basicJumpNum) {
        // A number outside 1–8 matches no case and plays nothing.
        switch (basicJumpNum) {
            case 1:
                playSound(BasicJump1);
                break;
            case 2:
                playSound(BasicJump2);
                break;
            case 3:
                playSound(BasicJump3);
                break;
            case 4:
                playSound(BasicJump4);
                break;
            case 5:
                playSound(BasicJump5);
                break;
            case 6:
                playSound(BasicJump6);
                break;
            case 7:
                playSound(BasicJump7);
                break;
            case 8:
                playSound(BasicJump8);
                break;
        }
    }

    private void PlayBump(int bumpNum) {
        // Unlike the jump players, this keeps the source's assigned clip and plays the bump on top
        // of it.
        switch (bumpNum) {
            case 1:
                audio.PlayOneShot(Bump1);
                break;
            case 2:
                audio.PlayOneShot(Bump2);
                break;
            case 3:
                audio.PlayOneShot(Bump3);
                break;
        }
    }

    public void PlayRandomJump() {
		if (! audio.isPlaying) {
        	// Integer Random.Range excludes its upper bound. Range(0, 3) == 0 gives a one-in-three
        	// chance of a clip from Jump1–26 via Range(1, 27); otherwise a clip from BasicJump1–8
        	// is picked via Range(1, 9).
        	if (Random.Range(0, 3) == 0) {
            	PlayJump(Random.Range(1, 27));
        	}
        	else {
            	PlayBasicJump(Random.Range(1, 9));
        	}
		}
    }

    public void PlayRandomBump() {
		if (! audio.isPlaying) {
        	// Range(1, 4) yields 1, 2 or 3, one for each bump clip.
        	PlayBump(Random.Range(1, 4));
		}
    }

    /// <summary>
    /// Booms skip the isPlaying check, so they always sound, even over a running clip.
    /// </summary>
    public void PlayBoom() {
        audio.PlayOneShot(Boom);
    }

    public void PlayIronBoom() {
        audio.PlayOneShot(IronBoom);
    }

    public void PlaySuperman() {
        audio.PlayOneShot(Superman1);
    }
}
