/*
 * Runs the boss level as a 16-step counter, while RotateCannon1 sways cannon1 every frame whatever
 * the step. Early steps alternate between waiting for a yellow object to be destroyed and growing
 * land pieces' y scale to 1 with Resize. Then the level waits for the grounded player on a high
 * platform, closes wall1, starts the boss and shows its life display. Below 10 health wall2 closes
 * and cannon3 fires. After the boss is destroyed the display is hidden and walls 2 and 3 rise.
 * Step 16 has no exit, so those walls keep easing.
 */
using UnityEngine;

[System.Serializable]
public class BossLevelController : MonoBehaviour {
	
	public int step=0;
	
	public GUISkin skin;
	
	public MainCameraScript mainCamera;
	
	public Transform player;
	
	public PlayerShootControl playerScript;
	
	public CannonUpdate cannon1;
	
	public Transform cannon1Body;
	
	public float cannon1AngleMin=-50;
	
	public float cannon1AngleMax=40;
	
	public float cannon1RotSpeed=1;
	
	/// <summary>
	/// Direction of cannon1's sway: true adds to the x angle, false subtracts; RotateCannon1 flips
	/// it at the limits.
	/// </summary>
	bool cannon1IncAngle=true;
	
	public Transform yellow1;
	
	public Transform yellow2;
	
	public Transform yellow3;
	
	public Transform yellow4;
	
	public Transform yellow5;
	
	public Transform land1;
	
	public Transform land2;
	
	public Transform land3;
	
	public Transform land4;
	
	public Transform land5;
	
	public Transform land6;
	
	public Transform land7;
	
	public CannonUpdate cannon2;
	
	public Transform wall1;
	
	public Vector3 wall1Pos;
	
	public Boss1Update boss1;
	
	public GUITexture boss1Life1;
	
	public GUITexture boss1Life2;
	
	public GUIText boss1LifeText;
	
	public Transform wall2;
	
	public Transform wall3;
	
	public Vector3 wall2Pos;
	
	public Vector3 wall3Pos;
	
	public CannonUpdate cannon3;

	public Font bigFont;
	
	void Start () {
		// RotateCannon1 then pins y to 0 and z to 180 each frame and changes only x.
		cannon1Body.localEulerAngles=new Vector3(0f,180f,0f);
		int fSize = (int)(Screen.height*0.04f);
		skin.button.fontSize = fSize;
		skin.label.fontSize = fSize;
		skin.box.fontSize = fSize;
	}
	
	/// <summary>
	/// Turns the two life textures and the life text on or off together: on when the boss starts
	/// moving in step 12, off once it is destroyed.
	/// </summary>
	void ShowBossLife(bool state){
		boss1Life1.enabled=state;
		boss1Life2.enabled=state;
		boss1LifeText.enabled=state;
	}
	
	void Update () {
		RotateCannon1();
		switch(step){
			case 1: Step1();break;
			case 2: Step2();break;
			case 3: Step3();break;
			case 4: Step4();break;
			case 5: Step5();break;
			case 6: Step6();break;
			case 7: Step7();break;
			case 8: Step8();break;
			case 9: Step9();break;
			case 10:Step10();break;
			case 11:Step11();break;
			case 12:Step12();break;
			case 13:Step13();break;
			case 14:Step14();break;
			case 15:Step15();break;
			case 16:Step16();break;
		}
	}
	
	void Step16(){
		// Each wall eases toward a point 1 unit above its stored position; nothing changes step,
		// so this continues every frame.
		wall3.position=Vector3.Lerp(wall3.position,wall3Pos+new Vector3(0,1,0),2*Time.deltaTime);
		wall2.position=Vector3.Lerp(wall2.position,wall2Pos+new Vector3(0,1,0),2*Time.deltaTime);
	}
	
	void Step15(){
		if (boss1==null){
			ShowBossLife(false);
			step=16;
		}
	}
	
	void Step14(){
		wall2.position=Vector3.Lerp(wall2.position,wall2Pos,2*Time.deltaTime);
		// Looser 0.02 tolerance; reaching it also starts cannon3, so it fires only once wall2 is
		// in place.
		if (Vector3.Distance(wall2.position,wall2Pos)<0.02f){
			step=15;
			cannon3.startShooting=true;
		}
	}
	
	void Step13(){
		// Health below 10 begins the final phase while the boss is still alive; step 15 waits for
		// it to be destroyed.
		if (boss1.health<10)step=14;
	}
	
	void Step12(){
		wall1.position=Vector3.Lerp(wall1.position,wall1Pos,3*Time.deltaTime);
		if (Vector3.Distance(wall1.position,wall1Pos)<0.02f){
			step=13;
			boss1.isMoving = true;
			ShowBossLife(true);
		}
	}
	
	void Step11(){
		// All three must hold in one frame: above height 5.788187, grounded, and past z -2.3.
		if (player.position.y>5.788187f)
			if (playerScript.isGrounded)
				if(player.position.z>-2.3f)step=12;
	}
	
	void Step10(){
		if (!Resize(land7))step=11;
	}
	
	void Step9(){
		if (yellow5==null)step=10;
	}
	
	void Step8(){
		if (!Resize(land6))step=9;
	}
	
	void Step7(){
		if (yellow4==null)step=8;
	}
	
	void Step6(){
		// Both pieces grow together, but only land4's result decides when to go on; that same
		// frame cannon2 starts shooting.
		Resize(land5);
		if (!Resize(land4)){
			step=7;
			cannon2.startShooting=true;
		}
	}
	
	void Step5(){
		if (yellow3==null)step=6;
	}
	
	void Step4(){
		Resize(land3);
		if (!Resize(land2))step=5;
	}
	
	void Step3(){
		if (yellow2==null)step=4;
	}
	
	/// <summary>
	/// Grows the y scale by 0.5 per second while it is below 1. It returns false only on the frame
	/// the scale passes 1 and is clamped to 1; every other call returns true. Example: from 0 it
	/// takes about 2 seconds, so a step calling it advances after that.
	/// </summary>
	bool Resize(Transform _object){
		if (_object.localScale.y<1){
			Vector3 scale = _object.localScale;
			scale.y+=0.5f*Time.deltaTime;
			_object.localScale=scale;
			if (_object.localScale.y>1){
				scale = _object.localScale;
				scale.y=1;
				_object.localScale=scale;
				return false;
			}
		}
		return true;
	}
	
	void Step2(){
		if (!Resize(land1))step=3;
	}
	
	void Step1(){
		if (yellow1==null)step=2;
	}

	/// <summary>
	/// Rocks the cannon about its local x axis at cannon1RotSpeed degrees per second, between
	/// cannon1AngleMin and cannon1AngleMax.
	/// </summary>
	void RotateCannon1(){

		if (cannon1Body!=null){
			float curAngle;
			Vector3 angles = cannon1Body.localEulerAngles;
			angles.y = 0;
			cannon1Body.localEulerAngles = angles;
			angles = cannon1Body.localEulerAngles;
			angles.z = 180;
			cannon1Body.localEulerAngles = angles;
			if (cannon1IncAngle){ 
				angles = cannon1Body.localEulerAngles;
				angles.x += cannon1RotSpeed*Time.deltaTime;
				cannon1Body.localEulerAngles = angles;
				curAngle = cannon1Body.localEulerAngles.x;
				// Unity reports x in 0 to 360, so values above 270 are shifted down by 360 to give
				// negative angles: 310 becomes -50, comparable with the -50 minimum.
				if (curAngle>270) curAngle-=360;
				// The flag flips only after the angle goes past the limit, so the cannon
				// overshoots by at most one frame's rotation.
				if (curAngle>cannon1AngleMax) cannon1IncAngle = false;
			} else {
				angles = cannon1Body.localEulerAngles;
				angles.x -= cannon1RotSpeed*Time.deltaTime;
				cannon1Body.localEulerAngles = angles;
				curAngle = cannon1Body.localEulerAngles.x;
				if (curAngle>270) curAngle -= 360;
				if (curAngle<cannon1AngleMin) cannon1IncAngle = true;
			}	
			
		}	
	}
	
	void OnGUI () {
		if (step==0) BuildInfo();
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

		GUI.Box(new Rect(0, 30, width, height), MyString.STRING30);
		
		Vector2 bsize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
		float bWidth = bsize.x * 1.5f;
		float bHeight = bsize.y * 2;
		
		if (GUI.Button (new 
			Rect(wWidth-bWidth/2, height-bHeight-20, bWidth, bHeight), MyString.STRING14)) {
			mainCamera.start=true;
			step=1;
			
			// cannon1 fires from the moment play begins, before any step condition.
			cannon1.startShooting=true;		
		}			
		
		GUI.EndGroup ();
	}
	
}
