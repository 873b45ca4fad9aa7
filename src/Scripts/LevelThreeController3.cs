/*
 * Runs level three as a stage machine in `step`, like the other level controllers. The intro
 * button at step 0 calls initMovement and sets step 1. Stages 1 to 10 then alternate between two
 * kinds of wait: for enemies to be destroyed or the player to arrive, and for platforms and a
 * wall, moved with MoveTowards, to come within a small distance of their targets. Stage 10 has no
 * exit and keeps carrying the portal along with land4.
 */
using UnityEngine;

public class LevelThreeController3 : MonoBehaviour {
	public int step;
	public MainCameraScript mainCamera;
	public Transform player;
	public PlayerShootControl playerScript;
	public GUISkin skin;
	public CannonUpdate cannon1;
	public CannonUpdate cannon2;
	public SpiderScript spider1;
	public DragonflyUpdate df1;
	public Transform land1;
	public Vector3 land1Target;
	public Transform land2;
	private Vector3 land2Target;
	public Transform land3;
	private Vector3 land3Target;
	
	public Transform wall1;
	private Vector3 wall1Target;
	
	public Transform land4;
	public Vector3 land4Target;
	public Transform portal;

	public SpiderScript spider2;
	public BaloonUpdate baloon1;
	public Font bigFont;
	void Start () {
		
		// Start fixes the targets before anything moves. land2 will sink 8 units from where it
		// starts. land3 goes to x 0, y 3.5 at its own z. wall1's scene position is stored as its
		// target before the wall is placed at y 2.9, so step 8 returns it there.
		land2Target = land2.position - new Vector3(0,8,0);
		land1.position = new Vector3(land1.position.x, 5, land1.position.z);
		land3Target = new Vector3 (0, 3.5f, land3.position.z);
		wall1Target = wall1.position;
		wall1.position = new Vector3(wall1.position.x, 2.9f, wall1.position.z);
		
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
		case 8:
			UpdateStep8 ();
			break;
		case 9:
			UpdateStep9 ();
			break;
		case 10:
			UpdateStep10 ();
			break;
		}
	}
	void UpdateStep10 (){
		Vector3 oldPos = land4.position;
		// The portal is shifted by the same displacement land4 made this frame, so it rides on the
		// platform; once MoveTowards reaches land4Target the displacement is zero and nothing
		// moves.
		land4.position = Vector3.MoveTowards (land4.position, land4Target, 1.5f*Time.deltaTime);
		Vector3 transition = land4.position - oldPos;
		portal.position = portal.position + transition;
	}
	void UpdateStep9(){
		if(spider2 == null && baloon1 == null)
			step = 10;
	}
	void UpdateStep8(){
		// MoveTowards never overshoots, so at 1.5 units per second the wall arrives exactly and
		// the 0.05 test is met; the spider and balloon are released only then.
		wall1.position = Vector3.MoveTowards (wall1.position, wall1Target, 1.5f*Time.deltaTime);
		if(Vector3.Distance(wall1.position, wall1Target) < 0.05f){
			step = 9;
			spider2.state = 1;
			baloon1.isMoving = true;
		}
	}
	void UpdateStep7 (){
		if(player.position.z > -4.4f && playerScript.isGrounded)
			step = 8;
	}
	void UpdateStep6(){
		land3.position = Vector3.MoveTowards (land3.position, land3Target, 2*Time.deltaTime);
		if(Vector3.Distance(land3.position, land3Target) < 0.01f){
			step = 7;
		}
	}
	void UpdateStep5(){
		if(df1 == null){
			step=6;
		}
	}

	void UpdateStep4(){
		land2.position = Vector3.MoveTowards (land2.position, land2Target, 5*Time.deltaTime);
		if(Vector3.Distance(land2.position, land2Target) < 0.1f){
			step = 5;
		}
	}
	void UpdateStep3(){
		if(player.position.y > 3 && playerScript.isGrounded){
			df1.isMoving = true;
			step = 4;
		}
		
	}
	void UpdateStep2(){
		land1.position = Vector3.MoveTowards (land1.position, land1Target, 2*Time.deltaTime);
		if(Vector3.Distance(land1.position, land1Target) < 0.01f){
			step = 3;
		}
	}
	void UpdateStep1(){
		// after destroy 2 cannon and kill spider
		if(cannon1 == null && cannon2 == null && spider1 == null){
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
			
			initMovement();
		}	
		GUI.EndGroup();
	}
	/// <summary>
	/// Arms the three enemies whose destruction step 1 waits for; unlike the stage methods it is
	/// public.
	/// </summary>
	public void initMovement(){
		cannon1.startShooting = true;
		cannon2.startShooting = true;
		spider1.state = 1;
	}
}
