/*
 * Runs this level as a nine-step counter, paused while player is null. Step 1 waits for the player
 * past z -7 and starts the iceman and the balloon. After both are destroyed, steps 3 and 4 switch
 * on the player's z. They move wall1, give the balls gravity and, once every ball is gone, start
 * the stingfly. Step 5 moves land1 to height landY and moves land2 and a grounded player by the
 * same amount. After the stingfly dies, wall1 moves until the player goes back below z 3.4, which
 * releases three bombs. When all bombs are gone, wall2 eases open with no end.
 */
using UnityEngine;

[System.Serializable]
public class StingLevelController : MonoBehaviour {
	
	public int step=0;
	
	public MainCameraScript mainCamera;
	
	public Transform player;
	
	/// <summary>
	/// Not set in the Inspector; Start fills it from the player's PlayerShootControl component.
	/// </summary>
	PlayerShootControl playerScript;
	
	public IcemanUpdate ice1;
	
	public BaloonUpdate baloon1;
	
	public BallUpdate ball1;
	
	public BallUpdate ball2;
	
	public BallUpdate ball3;
	
	public StingflyUpdate sting1;
	
	public BombUpdate bomb1;
	
	public BombUpdate bomb2;
	
	public BombUpdate bomb3;
	
	public Transform wall1;
	
	Vector3 wall1Pos1;
	
	public Vector3 wall1Pos2;
	
	public Vector3 wall1Pos3;
	
	public Transform wall2;
	
	public Vector3 wall2Pos2;
	
	public Transform land1;
	
	public Transform land2;
	
	public float landY;

	public GUISkin skin;
	
	public Font bigFont;
	
	
	void Start () {
		wall1Pos1=wall1.position;
		playerScript = (PlayerShootControl) player.GetComponent(typeof(PlayerShootControl));
		
		if (step>0)mainCamera.start=true;
		int fSize = (int)(Screen.height*0.04f);
		skin.button.fontSize = fSize;
		skin.label.fontSize = fSize;
		skin.box.fontSize = fSize;
	
	}
	
	void Update () {
		if (player!=null){
			switch(step){
				case 1: UpdateStep1();break;
				case 2: UpdateStep2();break;
				case 3: UpdateStep3();break;
				case 4: UpdateStep4();break;
				case 5: UpdateStep5();break;
				case 6: UpdateStep6();break;
				case 7: UpdateStep7();break;
				case 8: UpdateStep8();break;
				case 9: UpdateStep9();break;
			}
		}	
	}
	
	void UpdateStep9(){
		wall2.position=Vector3.Lerp(wall2.position,wall2Pos2,1*Time.deltaTime);
	}
	
	void UpdateStep8(){
		if (bomb1==null && bomb2==null && bomb3==null)step=9;
	}
	
	void UpdateStep7(){
		// Going back below z 3.4 releases the bombs; until then wall1 keeps easing toward
		// wall1Pos3.
		if (player.position.z<3.4f){
			step=8;
			bomb1.speed=0.5f;
			bomb2.speed=0.5f;
			bomb3.speed=0.5f;
		} else {
			wall1.position=Vector3.Lerp(wall1.position,wall1Pos3,1*Time.deltaTime);				
		}
	}
	
	void UpdateStep6(){
		if (sting1==null) {
			step=7;
		}
	}
	
	void UpdateStep5(){
		// Stores land1's height before the move, so dy becomes this frame's change. Example: y 2
		// to landY 0 with t 0.02 gives 1.96, so dy is -0.04 and land2 and the player drop 0.04
		// too.
		float dy = land1.position.y;
		land1.position=Vector3.Lerp(land1.position,new Vector3(land1.position.x,landY,land1.position.z),1*Time.deltaTime);
		dy = land1.position.y-dy;
		
		Vector3 land2Position = land2.position;
		land2Position.y+=dy;
		land2.position=land2Position;
		// The player is carried only when grounded and between z 3.6 and 11, taken to be standing
		// on the moving land.
		if (playerScript.isGrounded)
			if (player.position.z<11)
				if (player.position.z>3.6f){
					Vector3 playerPosition = player.position;
					playerPosition.y+=dy;
					player.position=playerPosition;
			}
		// Uses a 0.1 height tolerance, because Lerp only approaches landY.
		if (Mathf.Abs(land1.position.y - landY) < 0.1f)step=6;
	}
	
	void UpdateStep4(){
		// Below z 3.4 the level returns to step 3, which needs z above 4 to come back. Between 3.4
		// and 4 step 3 keeps moving wall1 toward wall1Pos2.
		if (player.position.z>=3.4f){
			if (ball1==null && ball2==null && ball3==null){
				step=5;
				sting1.isUpdating=true;
			} else {
				// Until all three balls are destroyed, wall1 eases back to its start position at
				// rate 2.
				wall1.position=Vector3.Lerp(wall1.position,wall1Pos1,2*Time.deltaTime);				
			}
		} else {
			step=3;
		}
	}
	
	void UpdateStep3(){
		if (player.position.z>4){
			step=4;
			// Gravity is switched on each time step 4 is entered, only for balls not yet
			// destroyed.
			if (ball1!=null)ball1.applyGravity=true;
			if (ball2!=null)ball2.applyGravity=true;
			if (ball3!=null)ball3.applyGravity=true;
		} else {
			wall1.position=Vector3.Lerp(wall1.position,wall1Pos2,1*Time.deltaTime);				
		}
	}
	
	void UpdateStep2(){
		if (ice1==null && baloon1==null){
			step=3;
		}
	}
	
	void UpdateStep1(){
		if (player!=null){
			if (player.transform.position.z>-7){
				ice1.state=State.Walk;
				baloon1.isMoving=true;
				step=2;
			}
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
		
		GUI.Box(new Rect(0, 30, width, height), MyString.STRING32);
		
		Vector2 bsize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
		float bWidth = bsize.x * 1.5f;
		float bHeight = bsize.y * 2;
		
		if (GUI.Button (new 
			Rect(wWidth-bWidth/2, height-bHeight-20, bWidth, bHeight), MyString.STRING14)) {
			mainCamera.start=true;
			step=1;		
		}			
		
		GUI.EndGroup ();
	}
	
}
