/*
 * Builds the endless tree. Start spawns five random stumps and precomputes thirty rising score
 * thresholds for cones. Update keeps adding stumps until the tree top is 30 units above the
 * camera's top edge. treeTop is the shared cursor: each stump, branch and cone is placed at it,
 * and each stump then moves it up by StumpSize. Each stump may get a branch with a chance that
 * grows with the score.
 */
using UnityEngine;

public class TreeScript : GameObj {
    public Transform ProgressBar;
    
    private const int StumpCount = 5;
    private const int conesCount = 30;
    private const int coneScoreStepBottom = 40;
    private const int coneScoreStepTop = 80;

    private struct ConeInfo {
		public bool IsRight;
		public int ScoreValue;
	}

    private enum treePartType {
        First, Second, Third, Fourth, Fifth, Last
    }
    public Transform StumpFirst, StumpSecond, StumpThird, StumpFourth, StumpFifth;
    public Transform BranchFirst, BranchSecond, BranchThird, BranchFourth, BranchFifth;
    public Transform MainCamera;
    public Transform Cone;

    private ProgressBarScript progress;

    private float treeTop = -16;
	private ConeInfo[] cones = new ConeInfo[conesCount];
	private int currentCone = 0;

    private void Start() {
        progress = ProgressBar.GetComponent<ProgressBarScript>();
        for (int i = 0; i < StumpCount; ++i) {
            generateStump((treePartType)Random.Range(0, StumpCount));
        }
        // Thresholds start from 30, and each one adds 40–79 to the previous one. For example, 30 +
        // 55 = 85, then 85 + 62 = 147, so each cone needs a higher score than the one before it.
        int currentScoreValue = conesCount;
        for (int i = 0; i < conesCount; i++) {
			cones[i] = new ConeInfo() { 
                            IsRight = Random.Range(0, 2) == 1,
                            ScoreValue = Random.Range(coneScoreStepBottom, coneScoreStepTop) + currentScoreValue };
            currentScoreValue = cones[i].ScoreValue;
		}
    }

    private void generateStump(treePartType type) {
        // Random.Range(0, StumpCount) yields 0–4, so Last is never passed in; the initial
        // assignment still leaves tree set.
        Transform tree = StumpFirst;
        switch (type) {
	        case treePartType.First: 
	            tree = StumpFirst;
	            break;
            case treePartType.Second: 
	            tree = StumpSecond;
	            break;
            case treePartType.Third: 
	            tree = StumpThird;
	            break;
            case treePartType.Fourth: 
	            tree = StumpFourth;
	            break;
            case treePartType.Fifth: 
	            tree = StumpFifth;
	            break;
	    }
        Instantiate(tree, new Vector3(tree.position.x, treeTop, tree.position.z), tree.rotation);
        // With a score of 0, which is the case when Start runs, the stumps get no branch.
        if (progress.Score > 0) {
            int branchAddValue = 0;
            if (progress.Score > 400) {
                branchAddValue = StumpCount;
            }
            else if (progress.Score > 300) {
                branchAddValue = StumpCount -1;
            }
            else if (progress.Score > 200) {
                branchAddValue = StumpCount -2;
            }
            else if (progress.Score > 100) {
                branchAddValue = StumpCount -3;
            }
            else if (progress.Score > 50) {
                branchAddValue = StumpCount -4;
            }
            // Range(0, 6) yields 0–5, so the chance is (branchAddValue + 1) in 6. At score 150 the
            // value is 2, giving 3 in 6. Above 400 the value is 5, so a branch always appears. At
            // scores 1–50 the chance is 1 in 6.
            if (Random.Range(0, StumpCount + 1) <= branchAddValue) {
                generateBranch((treePartType) Random.Range(0, StumpCount));
            }
        }
	    treeTop += StumpSize;
    }

    private void generateBranch(treePartType type) {
        Transform tree = BranchFirst;
        switch (type) {
	        case treePartType.First: 
	            tree = BranchFirst;
	            break;
            case treePartType.Second: 
	            tree = BranchSecond;
	            break;
            case treePartType.Third: 
	            tree = BranchThird;
	            break;
            case treePartType.Fourth: 
	            tree = BranchFourth;
	            break;
            case treePartType.Fifth: 
	            tree = BranchFifth;
	            break;
	    }
        // The side is random, and the prefab itself is flipped and retagged to match. Because the
        // prefab keeps that state between calls, the flip first checks its current tag.
        bool toRight = Random.Range(0, 2) == 0;
        if ((toRight && tree.tag == "BranchLeft" ||
            !toRight && tree.tag == "BranchRight")) {
            tree.localScale = new Vector3(tree.localScale.x * -1, tree.localScale.y, tree.localScale.z);
        }
        tree.tag = !toRight ? "BranchLeft" : "BranchRight";
        // Each branch sits 5 units from the prefab's x toward the chosen side, at the current
        // treeTop, before generateStump raises it.
        Instantiate(tree, new Vector3(tree.position.x + 5 * (!toRight ? -1 : 1), treeTop, tree.position.z), tree.rotation);
    }

    private void Update() {
	    // At most one stump is added per frame.
	    if (treeTop < MainCamera.transform.position.y + MainCamera.camera.orthographicSize + 30) {
	        generateStump((treePartType)Random.Range(0, StumpCount));
	    }
		// At most one cone is spawned per frame, at treeTop on the side chosen in Start. The
		// prefab's renderer is enabled before copying.
		if(currentCone < conesCount && progress.Score >= cones[currentCone].ScoreValue){
			Cone.renderer.enabled = true;
            Instantiate(
				Cone,
				new Vector3(3.9f * (!cones[currentCone].IsRight ? -1 : 1), treeTop, Cone.position.z),
                Cone.rotation);
			++currentCone;
		}
    }
}
