/*
 * Runs this level as a five-step counter. The intro button gives ball1 gravity 0.5. Once ball1 is
 * destroyed the fish's minZ is set and wall1 eases to wall1Pos2 until both cannon1 and fish1 are
 * gone. Wall2 then moves toward wall2Pos2 until the player is grounded past z -4, and returns to
 * its start until fish2 is destroyed. In step 5 cannon2 shoots while three land pieces and wall2
 * ease to targets; step 5 never ends.
 */
using UnityEngine;

[System.Serializable]
public class FishBallLevelController : MonoBehaviour {
	
	public int step=0;
	
	public MainCameraScript mainCamera;
	
	public Transform player;
	
	public PlayerShootControl playerScript;

	public GUISkin skin;
	
	public BallUpdate ball1;
	
	public Transform wall1;
	
	public Vector3 wall1Pos2;
	
	public FlyingFishUpdate fish1;

	public Transform cannon1;

	public Transform wall2;

	/// <summary>
	/// Recorded from wall2's scene position in Start, so step 4 can move it back.
	/// </summary>
	Vector3 wall2Pos1;

	public Vector3 wall2Pos2;

	public Transform fish2;
	
	public Transform land1;

	public Vector3 land1Pos;

	public Transform land2;

	public Vector3 land2Pos;

	public Transform land3;

	public Vector3 land3Pos;

	public CannonUpdate cannon2;

	public Font bigFont;
	
	void Start () {
		if (step>0)mainCamera.start=true;
		wall2Pos1 = wall2.position;
		int fSize = (int)(Screen.height*0.04f);
		skin.button.fontSize = fSize;
		skin.label.fontSize = fSize;
		skin.box.fontSize = fSize;
	}
	
	void Update () {
		switch(step){
			case 1:UpdateStep1();break;
			case 2:UpdateStep2();break;
			case 3:UpdateStep3();break;
			case 4:UpdateStep4();break;
			case 5:UpdateStep5();break;
		}
	}
	
	void UpdateStep5(){
		// Lerp with t = rate×deltaTime closes that fraction of the remaining gap each frame. At 60
		// fps a rate of 1 closes about 1.7%, so land3 at 0.5 arrives slowest.
		land1.position=Vector3.Lerp(land1.position,land1Pos,1*Time.deltaTime);
		land2.position=Vector3.Lerp(land2.position,land2Pos,0.7f*Time.deltaTime);
		land3.position=Vector3.Lerp(land3.position,land3Pos,0.5f*Time.deltaTime);		
		wall2.position=Vector3.Lerp(wall2.position,wall2Pos2,1*Time.deltaTime);
	}
	
	void UpdateStep4(){
		wall2.position=Vector3.Lerp(wall2.position,wall2Pos1,3*Time.deltaTime);
		if (fish2==null){
			step=5;
			cannon2.startShooting=true;
		}
	}
	
	void UpdateStep3(){
		wall2.position=Vector3.Lerp(wall2.position,wall2Pos2,1*Time.deltaTime);
		// The player must both pass z -4 and be grounded in the same frame.
		if (player.position.z>-4)
			if (playerScript.isGrounded) step=4;
	}
	
	void UpdateStep2(){
		wall1.position=Vector3.Lerp(wall1.position,wall1Pos2,1*Time.deltaTime);
		// Both cannon1 and fish1 must be destroyed; either one alone keeps this step running.
		if (cannon1==null && fish1==null)step=3;
	}
	
	void UpdateStep1(){
		if (ball1==null){
			// minZ is set as ball1 disappears, before wall1 starts moving.
			fish1.minZ=-11.6f;
			step=2;
		}
	}
	
	void OnGUI () {
		if (step==0){
			BuildInfo();
		} 
	}
	
	void BuildInfo() {
		GUI.skin = skin;
		//Main Frame		
		int width = Screen.width-10;
		int height = Screen.height-10;
		float left = Screen.width/2;
		float top = Screen.height/2;
		int wWidth = width/2;
		int wHeight = height/2;
		GUI.BeginGroup (new Rect (left-wWidth, top-wHeight, width, height));
		
		GUI.Box(new Rect(0, 30, width, height), MyString.STRING33);
		
		Vector2 bsize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
		float bWidth = bsize.x * 1.5f;
		float bHeight = bsize.y * 2;
		
		if (GUI.Button (new 
			Rect(wWidth-bWidth/2, height-bHeight-20, bWidth, bHeight), MyString.STRING14)) {
			mainCamera.start=true;
			step=1;
			ball1.gravity=0.5f;
		}			
		
		GUI.EndGroup ();
	}
	
}
