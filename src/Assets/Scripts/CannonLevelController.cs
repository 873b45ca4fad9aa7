/*
 * Runs a five-step level script whose progress lives in the integer step, advanced only from
 * Update's per-step checks and the intro button. Step 0 shows an intro panel through OnGUI; its
 * button starts the camera and the first enemies and sets step 1. Each later step waits for
 * enemies to be destroyed or for the player to reach a spot, then wakes the next enemies. From
 * step 2 on, platforms slide back and forth along z and carry a grounded player standing within
 * hard-coded z bands. Step 5 slides the final platform and its portal into place.
 */
using UnityEngine;

public class CannonLevelController : MonoBehaviour
{
	/// <summary>
	/// 0 shows the intro panel; 1 to 5 are set in order by the step methods, each only moving
	/// forward.
	/// </summary>
	public int step;

	public MainCameraScript mainCamera;
	public Transform player;
	public PlayerShootControl playerScript;
	public GUISkin skin;



	public Cannon2Update spin1;
	public IcemanUpdate ice1;

	public Transform land1;
	/// <summary>
	/// Captured in Start as one end of land1's back-and-forth path; land1ToPos2 picks which end is
	/// the current target.
	/// </summary>
	float land1PosZ1;
	public float land1PosZ2;
	
	bool land1ToPos2;

	public IcemanUpdate ice2;
	public Cannon2Update spin2;

	
	public Transform land2;
	public Transform land3;

	float land2Z1;
	float land3Z1;

	public float land2Z2;
	public float land3Z2;

	public bool land2To2;
	public bool land3To2;

	public CannonUpdate cannon1;

	public ChopperUpdate chopper1;

	public Transform land4;

	public Transform portal;
	public float land4Z;

	/// <summary>
	/// Seconds since the last bullet speed change in step 4, reset to 0 on each change.
	/// </summary>
	public float timer;

	public Font bigFont;

	// Use this for initialization
	void Start () {
		land1PosZ1 = land1.position.z;
		land1ToPos2 = true;

		land2To2 = true;
		land3To2 = true;
		
		land2Z1 = land2.position.z;
		land3Z1 = land3.position.z;

		timer = 0;

		// Four percent of screen height, e.g. 1080 px gives (int)43.2 = 43.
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
		}

		// The platforms keep moving through all later steps, so land2 and land3 also run in step
		// 5.
		if (step > 3)
		{
			MoveLand2And3();
			MoveLand1();
		}
		else if (step > 1)
		{
			MoveLand1();
		}
	}

	void UpdateStep5()
	{
		Vector3 prevLandPos = land4.position;

		// Using Time.deltaTime as the Lerp factor covers that fraction of the remaining gap each
		// frame, about 1/60 at 60 fps, so land4 eases toward land4Z without ever exactly arriving.
		// The portal gets the same delta so it rides on the platform.
		land4.position = Vector3.Lerp(land4.position, new Vector3(land4.position.x, land4.position.y, land4Z), Time.deltaTime);

		portal.position += land4.position - prevLandPos;
	}

	void UpdateStep4()
	{
		// The cannon logic below still runs this frame after the switch to step 5.
		if (chopper1 == null)
		{
			step = 5;
		}

		if (cannon1 != null)
		{
			timer += Time.deltaTime;

			// Speed cycles each interval: starting at 0.8 it goes 1, 1.2, 1, 1.2; any other value
			// is reset to 1.
			if (timer > cannon1.shootInterval)
			{
				timer = 0;

				if (cannon1.bulletSpeed == 0.8f)
					cannon1.bulletSpeed = 1;
				else if (cannon1.bulletSpeed == 1)
					cannon1.bulletSpeed = 1.2f;
				else
					cannon1.bulletSpeed = 1;			
			}
		}
	}

	void UpdateStep3()
	{
		if (ice2 == null && spin2 == null)
		{
			step = 4;

			cannon1.startShooting = true;
			chopper1.state = 1;
		}
	}

	void UpdateStep2()
	{
		// Advances once the player stands grounded past z = -1, then sends the second iceman
		// walking.
		if (player.position.z > -1 && playerScript.isGrounded)
		{
			step = 3;

			if (ice2 != null)
				ice2.state = State.Walk;
		}
	} 

	public void MoveLand2And3()
	{
		Vector3 land2Pos = land2.position;
		Vector3 prevLand2Pos = land2.position;

		if (land2To2)
			land2Pos.z = land2Z2;
		else
			land2Pos.z = land2Z1;

		// Lerp only approaches the target, so a 0.05 tolerance is used to flip the direction; this
		// makes each platform swing between its Start z and its z2 field.
		land2.position = Vector3.Lerp(land2.position, land2Pos, 0.5f * Time.deltaTime);

		if (Mathf.Abs(land2Pos.z - land2.position.z) < 0.05f)
		{
			land2To2 = !land2To2;	
		}

		Vector3 land3Pos = land3.position;
		Vector3 prevLand3Pos = land3.position;

		if (land3To2)
			land3Pos.z = land3Z2;
		else
			land3Pos.z = land3Z1;
		
		land3.position = Vector3.Lerp(land3.position, land3Pos, 0.5f * Time.deltaTime);
		
		if (Mathf.Abs(land3Pos.z - land3.position.z) < 0.05f)
		{
			land3To2 = !land3To2;	
		}

		// A grounded player inside a platform's z band is moved by that platform's frame delta.
		// The bands do not overlap, so the early return only skips the land3 check.
		if (player != null)
		{
			//land2 player check
			if (player.position.z > 3.356822f && player.position.z < 8.9f && playerScript.isGrounded)
			{
				player.position += land2.position - prevLand2Pos;
				return;
			}

			//land3 player check
			if (player.position.z > 12.4f && player.position.z < 17 && playerScript.isGrounded)
				player.position += land3.position - prevLand3Pos;
		}
	}

	public void MoveLand1()
	{		
		Vector3 land1Pos = land1.position;
		Vector3 prevLand1Pos = land1.position;

		if (land1ToPos2)
			land1Pos.z = land1PosZ2;
		else
			land1Pos.z = land1PosZ1;
		
		land1.position = Vector3.Lerp(land1.position, land1Pos, 0.5f * Time.deltaTime);
		
		//land1 player check
		if (player != null)
		{
			// Uses land1's delta from this frame, before the direction flip below.
			if (player.position.z > -8.021715f && player.position.z < -1.996883f && playerScript.isGrounded)
				player.position += land1.position - prevLand1Pos;
		}		

		if (Mathf.Abs(land1Pos.z - land1.position.z) < 0.05f)
		{
			land1ToPos2 = !land1ToPos2;	
		}
	}

	void UpdateStep1 ()
	{
		// Destroyed Unity objects compare equal to null, so this waits until both enemies are
		// gone.
		if (spin1 == null && ice1 == null)
		{
			step = 2;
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
		
		// The group is w by h and centered, leaving a 5 px margin; e.g. width 1920 gives left edge
		// 960 - 955 = 5.
		int x = Screen.width / 2;
		int y = Screen.height / 2;
		
		int x1 = w / 2;
		int y1 = h / 2;
		
		GUI.BeginGroup (new Rect (x - x1, y - y1, w, h));
		GUI.Box (new Rect (0, 30, w, h), MyString.STRING23);
		
		Vector2 size = GUI.skin.button.CalcSize (new GUIContent (MyString.STRING14));
		
		// The button is 1.5 times wider and twice as tall as its label's natural size, centered
		// horizontally and 20 px above the group's bottom.
		float widthButton = size.x * 1.5f;
		float heightButton = size.y * 2;
		if (GUI.Button (new Rect (x1 - widthButton / 2,  h - heightButton - 20, widthButton, heightButton), MyString.STRING14)) 
		{			
			mainCamera.start = true;
			spin1.isUpdating = true;
			ice1.state = State.Walk;
			step = 1;
		}	
		
		GUI.EndGroup ();
	}
}
