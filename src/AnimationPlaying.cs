/*
 * Drives two additive lean clips from the agent's horizontal input so the model tilts while
 * steering. Start puts both clips on layer 10 at full weight and clamps them at their ends. Each
 * frame, Update eases a steering value toward the input and scrubs the clips by hand.
 */
using UnityEngine;

public class AnimationPlaying : MonoBehaviour {

	AnimationState leanLeft;
	AnimationState leanRight;
	public float inputHorizontal;
	float inputSteer = 0;

	bool gameStarted = false;
	bool gameEnd = false;
	bool playerDone = false;

	// Use this for initialization
	void Start () {
		leanLeft = GetComponent<Animation>()["LEFT"]; 
		leanRight = GetComponent<Animation>()["RIGHT"];
		
		leanLeft.layer = 10;
		leanRight.layer = 10;
		leanLeft.blendMode = AnimationBlendMode.Additive; 
		leanRight.blendMode = AnimationBlendMode.Additive;
		leanLeft.wrapMode = WrapMode.ClampForever;
		leanRight.wrapMode = WrapMode.ClampForever;
		
		leanRight.enabled = true;
		leanLeft.enabled = true;
		
		leanRight.weight = 1;
		leanLeft.weight = 1;
	}
	
	// Update is called once per frame
	void Update () {

		// Eases toward twice the input, so 0.5 input already targets full lean, then clamps to
		// [-1, 1].
		inputSteer = Mathf.Lerp (inputSteer, GamePlay.agent.inputHorizontal * 2f, 10f * Time.deltaTime);
		if (inputSteer > 1) {
			inputSteer = 1;
		}
		if (inputSteer < -1) {
			inputSteer = -1;
		}
		
		// The two clips get opposite signs, so steering right advances RIGHT and pushes LEFT
		// negative.
		leanLeft.normalizedTime = -inputSteer;
		leanRight.normalizedTime = inputSteer;
	}

}
