/*
 * Runs level two as a stage machine in `step`. The intro button at step 0 starts the camera and
 * the flying enemies. The stages then wait for those enemies to be destroyed, turn wall1 to one
 * angle, and wait for the player to pass z 0.5. Next they turn the wall to a second angle, wait
 * for both icemen to be destroyed, and raise land1 with the soldier and portal riding on it. Step
 * 7 does nothing, so the scripted part ends once the soldier attacks.
 */
using UnityEngine;

public class LevelTwoController3 : MonoBehaviour {
	public int step;
	public MainCameraScript mainCamera;
	public Transform player;
	public GUISkin skin;
	public DragonflyUpdate df1;
	public StingflyUpdate sf1;
	public StingflyUpdate sf2;
	public Transform wall1;
	public float wall1RotX;
	public float wall1RotX1;
	public SpiderScript spider1;
	public IcemanUpdate ice1;
	public IcemanUpdate ice2;
	public Transform land1;
	public Transform soldiert;
	public Iceman1Update soldier;
	public float land1Y;
	public Transform portal;
	public Font bigFont;
	void Start () {
		// Font sizes are 4% of the screen height, truncated: a 720-pixel-high screen gives 28.
		int fontSize = (int)(Screen.height*0.04f);
		skin.button.fontSize = fontSize;
		skin.label.fontSize = fontSize;
		skin.box.fontSize = fontSize;
	}
	void Update () {
		switch(step){
		case 1:
			UpdateStep1 ();
			break;
		case 2:
			UpdateStep2 ();
			break;
		case 3:
			UpdateStep3 ();
			break;
		case 4:
			UpdateStep4 ();
			break;
		case 5:
			UpdateStep5 ();
			break;
		case 6:
			UpdateStep6 ();
			break;
		case 7:
			UpdateStep7 ();
			break;
		}
	}
	void UpdateStep7(){

	}
	void UpdateStep6(){
		Vector3 targetPos = new Vector3 (land1.position.x, land1Y, land1.position.z);
		Vector3 oldPosition = land1.position;
		// land1 moves 1 unit per second toward land1Y on the vertical axis only; soldiert and
		// portal get the same translation so they stay on it.
		land1.position = Vector3.MoveTowards (land1.position, targetPos, 1*Time.deltaTime);
		Vector3 translation = land1.position - oldPosition;
		soldiert.position = soldiert.position + translation;
		portal.position = portal.position + translation;

		if(Vector3.Distance(land1.position, targetPos) < 0.02f){
			step = 7;
			soldier.isAttacking = true;
		}
	}
	
	void UpdateStep5(){
		if(ice1 == null && ice2 == null)
			step = 6;
	}

	void UpdateStep4(){
		Quaternion targetAngle = Quaternion.Euler (wall1RotX1, 0, 0);
		// RotateTowards turns at most 30 degrees per second, so a 90-degree swing takes about 3
		// seconds; within 1 degree the rotation is snapped to the exact target and the stage ends.
		wall1.rotation = Quaternion.RotateTowards (wall1.rotation, targetAngle, 30*Time.deltaTime);
		if(Quaternion.Angle(wall1.rotation, targetAngle) < 1){
			wall1.rotation = targetAngle;
			step = 5;
		}
	}

	void UpdateStep3(){
		if(player.position.z > 0.5f){
			step = 4;
			spider1.state = 1;
			ice1.state = State.Walk;
			ice2.state = State.Walk;
		}
	}

	void UpdateStep2(){
		Quaternion targetAngle = Quaternion.Euler (wall1RotX, 0, 0);
		wall1.rotation = Quaternion.RotateTowards (wall1.rotation, targetAngle, 30*Time.deltaTime);
		if(Quaternion.Angle(wall1.rotation, targetAngle) < 1){
			wall1.rotation = targetAngle;
			step = 3;
		}
	}

	void UpdateStep1 () {
		if(sf1 == null && sf2 == null && df1 == null)
			step = 2;
	}
	
	void OnGUI () {
		if(step == 0)
			BuildInfo ();
	}
	void BuildInfo () {
		GUI.skin = skin;
		int width = Screen.width - 10;
		int height = Screen.height - 10;
		float widthStart = Screen.width/2;
		float heightStart = Screen.height/2;
		int widthHave = width / 2;
		int heightHave = height / 2;
		GUI.BeginGroup(new Rect(widthStart - widthHave, heightStart - heightHave, width, height));
		GUI.Box(new Rect(0, 30, width, height), MyString.STRING38);
		Vector2 pummedCalc = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
		float widthPAndB = pummedCalc.x*1.5f;
		float heightPAndB = pummedCalc.y*2.0f;
		
		if(GUI.Button( new Rect(widthHave-widthPAndB/2, height-heightPAndB-20, widthPAndB, heightPAndB), MyString.STRING14)){
			mainCamera.start = true;
			step = 1;
			sf1.isUpdating = true;
			sf2.isUpdating = true;
			df1.isMoving = true;
		}	
		GUI.EndGroup();
	}
}
