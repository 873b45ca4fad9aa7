/*
 * Runs this level as a step counter that Update advances: step 0 draws an intro box, and its
 * button starts the camera and three bombs. Each later step waits for one condition, such as a
 * destroyed object, a wall reaching its target or the player passing a z threshold, and then
 * increments. Walls ease toward targets at 3×deltaTime. If step is preset above 0 in the
 * Inspector, Start starts the camera at once and OnGUI never shows the intro.
 */
using UnityEngine;

[System.Serializable]
public class BombIceLevelController : MonoBehaviour {
	
	public int step=0;

	public MainCameraScript mainCamera;

	public Transform player;
	
	public GUISkin skin;
	
	public BombUpdate bomb1;
	
	public BombUpdate bomb2;
	
	public BombUpdate bomb3;
	
	public Transform yellow1; 
	
	
	
	public Transform wall1;

	/// <summary>
	/// Captured from wall1's scene position in Start; step 4 eases wall1 back here.
	/// </summary>
	public Vector3 wall1InitPos;
	
	public Vector3 wall1NextPos;
	
	public BombUpdate bomb4; 	

	public IcemanUpdate ice1;
	
	
	
	public Transform wall2;
	
	public Vector3 wall2NextPos;
	
	public BallUpdate red1;
	
	public BallUpdate red2;
	
	public BallUpdate red3;

	public Font bigFont;
	
	
	void Start () {
		wall1InitPos=wall1.position;
		if (step>0)mainCamera.start=true;
		// Font size is 4% of screen height, truncated: a 1080 px screen gives 43.
		int fSize = (int)(Screen.height*0.04f);
		skin.button.fontSize = fSize;
		skin.label.fontSize = fSize;
		skin.box.fontSize = fSize;
	}
	
	void Update () {
		switch(step){
			case 1: UpdateStep1();break;
			case 2: UpdateStep2();break;
			case 3: UpdateStep3();break;
			case 4: UpdateStep4();break;
			case 5: UpdateStep5();break;
			case 6: UpdateStep6();break;
		}
	}
	
	void UpdateStep6(){
		// Runs for a single frame: it sets all three balls' z speed to -0.5 and moves to step 7,
		// which Update has no case for.
		red1.currentSpeed.z=red2.currentSpeed.z=red3.currentSpeed.z=-0.5f;
		step=7;
	}
	
	void UpdateStep5(){
		wall2.position=Vector3.Lerp(wall2.position,wall2NextPos,3*Time.deltaTime);
		// Lerp only approaches the target, so a 0.005 distance tolerance ends the move.
		if (Vector3.Distance(wall2.position,wall2NextPos)<0.005f)step=6;
	}
	
	void UpdateStep4(){
		wall1.position=Vector3.Lerp(wall1.position,wall1InitPos,3*Time.deltaTime);
		// A destroyed Unity object compares equal to null, so this waits for ice1 to be destroyed
		// while wall1 returns.
		if (ice1==null)step=5;
	}
	
	void UpdateStep3(){
		if (player.position.z>-6.7f){
			ice1.state=State.Walk;
			bomb4.speed=0.4f;
			step=4;
		}
	}
	
	void UpdateStep2(){
		wall1.position=Vector3.Lerp(wall1.position,wall1NextPos,3*Time.deltaTime);
		if (Vector3.Distance(wall1.position,wall1NextPos)<0.005f)step=3;
	}
	
	void UpdateStep1(){
		if (yellow1==null)step=2;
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
		// The group is the screen minus 10 px, centred; the button below is centred in it 20 px
		// above the bottom, 1.5× wider and 2× taller than its text.
		GUI.BeginGroup (new Rect (left-wWidth, top-wHeight, width, height));
		
		GUI.Box(new Rect(0, 30, width, height), MyString.STRING31);
		
		Vector2 bsize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
		float bWidth = bsize.x * 1.5f;
		float bHeight = bsize.y * 2;
		
		if (GUI.Button (new 
			Rect(wWidth-bWidth/2, height-bHeight-20, bWidth, bHeight), MyString.STRING14)) {
			mainCamera.start=true;
			bomb1.speed=0.4f;
			bomb2.speed=0.4f;
			bomb3.speed=0.4f;
			step=1;		
		}			
		
		GUI.EndGroup ();
	}
}
