/*
 * Runs this level as a six-step counter, and Update does nothing while player is null. The intro
 * button sets ice1 walking. Step 1 waits for the player past z -8.375673. Step 2 slides land1 into
 * place carrying tIce2 along, then sets ice2 walking. Step 3 waits for both icemen to be destroyed
 * and sets the fish walking. Step 4 moves land2 and land3 until the fish is destroyed. Step 5
 * tilts land4 and land5 to their first rotations until the player passes z -3. Step 6 tilts them
 * to their second rotations with no end.
 */
using UnityEngine;

[System.Serializable]
public class IceFishLevelController : MonoBehaviour {
	
	public int step=0;
	
	public MainCameraScript mainCamera;
	
	public Transform player;
	
	public PlayerShootControl playerScript;
	
	public GUISkin skin;
	
	public IcemanUpdate ice1;
	
	public IcemanUpdate ice2;

	public Transform tIce2;

	public Transform land1;

	public Vector3 land1Pos;
	
	public FlyingFishUpdate fish1;

	public Transform land2;
	 
	public Transform land3;

	public Vector3 land2Pos;

	public Vector3 land3Pos;

	public Transform land4;

	/// <summary>
	/// Euler angles in degrees, turned into rotations by Quaternion.Euler in steps 5 and 6.
	/// </summary>
	public Vector3 land4XRot1;

	public Vector3 land4XRot2;

	public Transform land5;

	public Vector3 land5XRot1;

	public Vector3 land5XRot2;

	public Font bigFont;
	
	void Start () {
		if (step>0)mainCamera.start=true;
		int fSize = (int)(Screen.height*0.04f);
		skin.button.fontSize = fSize;
		skin.label.fontSize = fSize;
		skin.box.fontSize = fSize;
	}
	
	void Update () {
		if (player==null) return;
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
		land4.rotation=Quaternion.Lerp(land4.rotation,Quaternion.Euler(land4XRot2),1*Time.deltaTime);
		land5.rotation=Quaternion.Lerp(land5.rotation,Quaternion.Euler(land5XRot2),1*Time.deltaTime);
	}
	void UpdateStep5(){
		land4.rotation=Quaternion.Lerp(land4.rotation,Quaternion.Euler(land4XRot1),1*Time.deltaTime);
		land5.rotation=Quaternion.Lerp(land5.rotation,Quaternion.Euler(land5XRot1),1*Time.deltaTime);
		if (player.position.z>-3)step=6;
	}
	
	void UpdateStep4(){
		land2.position=Vector3.Lerp(land2.position,land2Pos,1*Time.deltaTime);
		land3.position=Vector3.Lerp(land3.position,land3Pos,1*Time.deltaTime);
		
		if (fish1==null)step=5;

	}
	
	void UpdateStep3(){
		if (ice1==null && ice2==null){
			step=4;
			fish1.state=FishState.Walk;
		}
	}
	
	void UpdateStep2(){
		// The delta land1 moves this frame is added to tIce2, so that iceman rides the platform
		// instead of being left behind.
		Vector3 preLand1Pos = land1.position;
		land1.position=Vector3.Lerp(land1.position,land1Pos,2*Time.deltaTime);
		// tIce2 may already be destroyed, so it is moved only while it still exists.
		if (tIce2!=null) tIce2.position+=land1.position - preLand1Pos;
		
		if (Vector3.Distance(land1.position,land1Pos)<0.02f){
			step=3;
			// ice2 is set walking only once land1 is within 0.02 of its target, and only if it has
			// not been destroyed on the way.
			if (ice2!=null)ice2.state=State.Walk;
		}
	}
	
	void UpdateStep1(){
		if (player.position.z>-8.375673f)step=2;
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
		
		GUI.Box(new Rect(0, 30, width, height), MyString.STRING34);
		
		Vector2 bsize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
		float bWidth = bsize.x * 1.5f;
		float bHeight = bsize.y * 2;
		
		if (GUI.Button (new 
			Rect(wWidth-bWidth/2, height-bHeight-20, bWidth, bHeight), MyString.STRING14)) {
			mainCamera.start=true;
			step=1;
			ice1.state=State.Walk;
		}			
		
		GUI.EndGroup ();
	}
	
}
