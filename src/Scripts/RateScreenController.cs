/*
 * Runs a level that opens on a rating prompt. At step 0, OnGUI offers two buttons: one opens
 * MainCameraScript.URL and leaves the prompt up, and the other starts the camera and the flying
 * fish and sets step 1. After that, stages alternate between waiting and moving walls. The waits
 * are for a giant or the iceman to be destroyed, or for the player to pass limitZ1 while grounded;
 * the moves slide walls vertically at wallSpeed. Step 8 has no case and ends the sequence.
 */
using UnityEngine;

public class RateScreenController: MonoBehaviour {
	public int step;
	public MainCameraScript mainCamera;
	public Transform player;
	public PlayerShootControl playerScript;
	public GUISkin skin;
	public Font bigFont;
	public FlyingFishUpdate fly1;
	public SnowGiantUpdate giant1;
	public Transform wall1;
	public float wallSpeed;
	public float wall1TargetY;
	public Transform wall2;
	public float wall2TargetY;
	public Iceman1Update ice1;
	public float limitZ1;
	public Transform wall3;
	public float wall3TargetY;
	public SnowGiantUpdate giant2;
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
	void UpdateStep7 (){
		// Walls move linearly at wallSpeed with no clamp, so the final y can pass wall3TargetY by
		// up to one frame's step.
		float newY = wall3.position.y - wallSpeed*Time.deltaTime;
		wall3.position = new Vector3(wall3.position.x, newY, wall3.position.z);
		if(wall3.position.y < wall3TargetY)
			step =8;
	}
	
	void UpdateStep6(){
		if(giant2 == null)
			step = 7;
	}
	void UpdateStep5(){
		float newY = wall2.position.y + wallSpeed*Time.deltaTime;
		wall2.position = new Vector3(wall2.position.x, newY, wall2.position.z);
		if(wall2.position.y >= wall2TargetY)
			step =6;
	}
	void UpdateStep4(){
		if(player.position.z > limitZ1 && playerScript.isGrounded)
			step = 5;
	}
	
	void UpdateStep3(){
		if(ice1 == null)
			step = 4;
	}
	
	void UpdateStep2(){
		float newY = wall1.position.y - wallSpeed*Time.deltaTime;
		wall1.position = new Vector3(wall1.position.x, newY, wall1.position.z);
		if(wall1.position.y < wall1TargetY){
			step = 3;
			ice1.isAttacking = true;
		}
	}
	
	void UpdateStep1(){
		if(giant1 == null)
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
		
		Vector2 pummedCalc = GUI.skin.button.CalcSize(new GUIContent("Rate Now!"));
		float widthPAndB = pummedCalc.x*1.5f;
		float heightPAndB = pummedCalc.y*2.0f;
		
		GUI.Box(new Rect(0, 30, width, height), "We'll add the new levels soon.\n"+"Tell us what you'd like to see.\n"+"Your good rating will help us to improve faster\n\n"+"choose 'Rate Now' to support us with good rating or\n "+"'Not Now' for not giving the rate now.");
		
		// The two buttons sit side by side with a gap of 0.4 button widths centred on the panel:
		// Rate Now spans widthHave-1.2w to widthHave-0.2w, and Not Now starts at widthHave+0.2w.
		// Rate Now does not change step, so the prompt stays up.
		if(GUI.Button( new Rect(widthHave-widthPAndB*1.2f, height-heightPAndB*1.2f, widthPAndB, heightPAndB), "Rate Now!")){
			Application.OpenURL (MainCameraScript.URL);
		}else if(GUI.Button(new Rect(widthHave+widthPAndB*0.2f, height-heightPAndB*1.2f, widthPAndB, heightPAndB), "Not Now!")){
			mainCamera.start = true;
			step = 1;
			fly1.state = FishState.Walk;
		}
		GUI.EndGroup();
	}
}
