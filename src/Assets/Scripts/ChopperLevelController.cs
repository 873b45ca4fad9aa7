/*
 * Runs a six-step level script driven by the integer step, which the intro button and the per-step
 * checks in Update advance in order. Step 0 draws an intro panel; its button starts the camera and
 * the chopper. Later steps wait for the player to cross a z line or for enemies to be destroyed,
 * waking the next enemies. Between these checks platforms ease toward target positions computed in
 * Start, and the iceman and portal are carried along with their platforms.
 */
using UnityEngine;

public class ChopperLevelController : MonoBehaviour
{
	/// <summary>
	/// 0 shows the intro panel; 1 to 6 are reached in order and never go back.
	/// </summary>
	public int step;
	
	public MainCameraScript mainCamera;
	public Transform player;
	public PlayerShootControl playerScript;
	public GUISkin skin;


	
	public Transform land1;
	public Vector3 land1Pos;

	public ChopperUpdate chopper1;

	public BombUpdate bomb1;
	public BombUpdate bomb2;
	public BombUpdate bomb3;


	public Transform land2;
	public Vector3 land2Pos;

	public Transform iceMan1;
	public IcemanUpdate iceScript1;

	
	public Transform land3;
	public Transform land4;
	public Transform land5;
	public Transform land6;
	public Transform land7;

	public float land3ZPos;
	public float land4ZPos;
	public float land5ZPos;
	public float land6ZPos;
	public float land7ZPos;

	Vector3 land3Pos;
	Vector3 land4Pos;
	Vector3 land5Pos;
	Vector3 land6Pos;
	Vector3 land7Pos;

	public FlyingFishUpdate fish1;
	public FlyingFishUpdate fish2;

	public Transform land8;
	public float land8ZPos;

	Vector3 land8Pos;

	public Transform portal;

	public Font bigFont;

	// Use this for initialization
	void Start () {
		// land1's target is 20 units straight below where it starts.
		land1Pos = land1.position + new Vector3(0, -20, 0);

		// Targets move x to 0, keep each platform's starting height, and take z from the matching
		// field.
		land3Pos = new Vector3(0, land3.position.y, land3ZPos);
		land4Pos = new Vector3(0, land4.position.y, land4ZPos);
		land5Pos = new Vector3(0, land5.position.y, land5ZPos);
		land6Pos = new Vector3(0, land6.position.y, land6ZPos);
		land7Pos = new Vector3(0, land7.position.y, land7ZPos);

		land8Pos = new Vector3(0, land8.position.y, land8ZPos);

		int fontSizeSmall = (int)(Screen.height * 0.04f);
		
		skin.button.fontSize = fontSizeSmall;
		skin.label.fontSize = fontSizeSmall;
		skin.box.fontSize = fontSizeSmall;


	}
	
	// Update is called once per frame
	void Update () {
		switch(step)
		{
		case 1:			
			UpdateStep1();
			break;
		case 2:
			UpdateStep2();
			break;
		case 3:
			UpdateStep3();
			break;
		case 4:
			UpdateStep4();
			break;
		case 5:
			UpdateStep5();
			break;
		case 6:
			UpdateStep6();
			break;
		}
	
	}

	


	void UpdateStep6()
	{
		Vector3 prevLandPos = land8.position;

		// A Lerp factor of Time.deltaTime covers that fraction of the remaining gap per frame, so
		// land8 eases in without exactly arriving; the portal copies its delta.
		land8.position = Vector3.Lerp(land8.position, land8Pos, Time.deltaTime);

		portal.position += land8.position - prevLandPos;
	}

	void UpdateStep5()
	{
		// These platforms move only during step 5, so once both fish are destroyed they stop
		// wherever they are.
		land3.position = Vector3.Lerp(land3.position, land3Pos, Time.deltaTime);
		land4.position = Vector3.Lerp(land4.position, land4Pos, Time.deltaTime);
		land5.position = Vector3.Lerp(land5.position, land5Pos, Time.deltaTime);
		land6.position = Vector3.Lerp(land6.position, land6Pos, Time.deltaTime);
		land7.position = Vector3.Lerp(land7.position, land7Pos, Time.deltaTime);

		if (fish1 == null && fish2 == null)
			step = 6;
	}

	void UpdateStep4()
	{
		if (iceMan1 == null && chopper1 == null)
		{
			step = 5;

			fish1.state = FishState.Walk;
			fish2.state = FishState.Walk;
		}
	}

	void UpdateStep3()
	{
		Vector3 prevLandPos = land2.position;

		// The 1.2 factor makes land2 close in faster than the other platforms. The iceman is
		// carried by the same delta so it stays on land2.
		land2.position = Vector3.Lerp(land2.position, land2Pos, 1.2f * Time.deltaTime);

		if (iceMan1 != null)
			iceMan1.position += land2.position - prevLandPos;

		// Once land2 is within 0.01 of its target, the iceman is released to walk and the level
		// moves on.
		if (Vector3.Distance(land2.position, land2Pos) < 0.01f)
		{
			if (iceScript1 != null)
				iceScript1.state = State.Walk;

			step = 4;
		}
	}

	void UpdateStep2 ()
	{
		// land1 sinks only while in step 2, so it stays wherever it reached once all three bombs
		// are gone.
		land1.position = Vector3.Lerp(land1.position, land1Pos, Time.deltaTime);

		if (bomb3 == null && bomb2 == null && bomb1 == null)
			step = 3;
	}

	void UpdateStep1()
	{
		if (playerScript.isGrounded)
		{
			// The bombs are set moving only once the player stands grounded past z = -9.5.
			if (player.position.z > -9.5f)
			{
				step = 2;

				bomb1.speed = 0.3f;
				bomb2.speed = 0.3f;
				bomb3.speed = 0.3f;

			}
		}
	}

	void OnGUI ()
	{
		if (step == 0)
		{
			BuildInfo ();
		}
	}
	
	void BuildInfo ()
	{
		GUI.skin = skin;
		
		
		int w = Screen.width - 10;
		int h = Screen.height - 10;
		
		int x = Screen.width / 2;
		int y = Screen.height / 2;
		
		int x1 = w / 2;
		int y1 = h / 2;
		
		GUI.BeginGroup (new Rect (x - x1, y - y1, w, h));
		GUI.Box (new Rect (0, 30, w, h), MyString.STRING26);
		
		Vector2 size = GUI.skin.button.CalcSize (new GUIContent (MyString.STRING14));
		
		float widthButton = size.x * 1.5f;
		float heightButton = size.y * 2;
		// Clicking starts the level: step 1, the camera, and the chopper.
		if (GUI.Button (new Rect (x1 - widthButton / 2,  h - heightButton - 20, widthButton, heightButton), MyString.STRING14)) 
		{
			step = 1;
			mainCamera.start = true;
			chopper1.state = 1;
		}	
		
		GUI.EndGroup ();
	}
}
