/*
 * Drives level one as a stage machine held in `step`. At 0, OnGUI shows an intro panel whose
 * button starts the camera and the first attackers and sets step 1. Each frame, Update runs the
 * current stage, which waits for an enemy to be destroyed, for the player to reach a position or
 * for a move to finish, then triggers the next enemies and advances `step`. Step 5 has no case, so
 * the sequence stops there.
 */
using UnityEngine;

public class LevelOneController3 : MonoBehaviour {
	public int step;
	public MainCameraScript mainCamera;
	public Transform player;
	public PlayerShootControl playerScript;
	public GUISkin skin;
	public Iceman1Update ice1;
	public CannonUpdate cannon1;
	public BaloonUpdate baloon1;
	public Transform wall1;
	public IcemanUpdate iceman1;
	public Iceman1Update ice2;
	public ChopperUpdate chopperScript1;
	public Transform chopper1;
	public Vector3 chopper1Pos;
	public Font bigFont;
	void Start () {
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
		}
	}
	void UpdateStep4(){
		// Lerp by 0.7*deltaTime closes a fixed fraction of the remaining gap each frame, so the
		// chopper eases in rather than arriving exactly, and only the 0.02 distance check ends the
		// move.
		chopper1.position = Vector3.Lerp (chopper1.position, chopper1Pos, 0.7f*Time.deltaTime);
		if(Vector3.Distance(chopper1.position, chopper1Pos) < 0.02f){
			chopperScript1.mainPos = chopper1.position;
			chopperScript1.isNotMoving = true;
			chopperScript1.state = 1;
			step = 5;
		}
	}
	void UpdateStep3(){
		wall1.position = Vector3.Lerp (wall1.position, new Vector3 (wall1.position.x, 2.5f, wall1.position.z), 0.5f*Time.deltaTime);
		// Destroyed Unity objects compare equal to null, so this waits for iceman1 to be
		// destroyed.
		if(iceman1 == null)
			step = 4;
	}
	void UpdateStep2(){
		if(player.position.z > -3){
			step = 3;
			ice2.isAttacking = true;
			iceman1.state = State.Walk;
		}
	}
	void UpdateStep1(){
		if(ice1 == null){
			baloon1.isMoving = true;
			step = 2;
		}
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
			ice1.isAttacking = true;
			cannon1.startShooting = true;
		}	
		GUI.EndGroup();
	}
}
