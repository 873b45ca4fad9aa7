/*
 * Scripts a level as a state machine on step. Step 0 shows an intro box. Step 1 waits for three
 * keys to be destroyed, and step 2 slides wall1 shut. Step 3 holds the wall shut until the player
 * passes z -1, then reopens it. Step 4 waits for a grounded player past z 5.8. Steps 5 and 6 slide
 * land1 and then land2, which carries bomb7, releasing bombs along the way. Step 7 waits until all
 * three bombs are gone. Step 8 slides land3 with the portal riding on it, and step 9 is the end.
 */
using UnityEngine;

[System.Serializable]
public class StageThreeDirector : MonoBehaviour
{
	public int step = 0;

	public Transform player;
	public MainCameraScript mainCamera;
	public GUISkin skin;
	public BombUpdate bomb1;
	public BombUpdate bomb2;
	public BombUpdate bomb5;
	public BombUpdate bomb6;
	public Transform bomb7;
	public Transform key1_1;
	public Transform key1_2;
	public Transform key1_3;
	public Transform wall1;
	public Vector3 wall1FinalPos = Vector3.zero;
	public Transform land1;
	public Vector3 land1FinalPos = Vector3.zero;
	public Transform land2;
	public Vector3 land2FinalPos = Vector3.zero;
	public Transform land3;
	public Vector3 land3FinalPos = Vector3.zero;
	public Transform portal;

	public Font bigFont;

	Vector3 wall1InitPos = Vector3.zero;

	public virtual void Start()
	{
		wall1InitPos = wall1.position;

		// A step preset above 0 skips the intro and starts the camera directly.
		if(step > 0)
			mainCamera.start = true;

		int f = (int)(Screen.height*0.04f);
		skin.button.fontSize = f;
		skin.label.fontSize = f;
		skin.box.fontSize = f;
	}

	// Update is called once per frame
	public virtual void Update ()
	{
		if(step == 1)
		{
			UpdateStep1();
		}
		else if(step == 2)
		{
			UpdateStep2();
		}
		else if(step == 3)
		{
			UpdateStep3();
		}
		else if(step == 4)
		{
			UpdateStep4();
		}
		else if(step == 5)
		{
			UpdateStep5();
		}
		else if(step == 6)
		{
			UpdateStep6();
		}
		else if(step == 7)
		{
			UpdateStep7();
		}
		else if(step == 8)
		{
			UpdateStep8();
		}
	}

	public virtual void UpdateStep8()
	{
		Vector3 oldPos = land3.position;
		land3.position = Vector3.Lerp(land3.position, land3FinalPos, 3.5f*Time.deltaTime);
		
		// The portal moves by the same delta as land3 so it rides along on the platform.
		portal.position += land3.position - oldPos;

		// Lerp never reaches its target exactly, so a 0.005 threshold ends each slide.
		if(Vector3.Distance(land3.position, land3FinalPos) < 0.005f)
		{
			step = 9;
		}
	}

	public virtual void UpdateStep7()
	{
		// bomb7 is a Transform, but the null test still holds once its object is destroyed.
		if(bomb5 == null && bomb6 == null && bomb7 == null)
		{
			step = 8;
		}
	}

	public virtual void UpdateStep6()
	{
		Vector3 oldPos = land2.position;
		land2.position = Vector3.Lerp(land2.position, land2FinalPos, 2*Time.deltaTime);
		bomb7.position += land2.position - oldPos;

		if(Vector3.Distance(land2.position, land2FinalPos) < 0.005f)
		{
			step = 7;
			// bomb7 starts chasing the player only after land2 stops, so it rides the platform
			// first.
			BombUpdate bc = (BombUpdate)bomb7.GetComponent("BombUpdate");
			bc.speed = 0.3f;
			bc.isFollowPlayer = true;
		}
	}
	
	public virtual void UpdateStep5()
	{
		land1.position = Vector3.Lerp(land1.position, land1FinalPos, 5*Time.deltaTime);
		
		if(Vector3.Distance(land1.position, land1FinalPos) < 0.005f)
		{
			step = 6;
			bomb5.speed = 0.3f;
			bomb6.speed = 0.3f;
		}
	}

	public virtual void UpdateStep4()
	{
		bool isGrounded = false;
		
		// CONTROL > 0 selects the mobile controller, otherwise the PC one. If that component is
		// missing, isGrounded stays false and this step keeps waiting.
		if(MainCameraScript.CONTROL > 0)
		{
			MobilePlayerController mp = (MobilePlayerController)player.GetComponent("MobilePlayerController");
			if(mp != null)
				isGrounded = mp.IsGrounded();
		}
		else
		{
			PCPlayerController mp = (PCPlayerController)player.GetComponent("PCPlayerController");
			if(mp != null)
				isGrounded = mp.IsGrounded();
		}
		
		if(player.position.z > 5.8f)
		{
			if(isGrounded == true)
				step = 5;
		}
	}

	public virtual void UpdateStep3()
	{
		// When step 3 begins, wall1 sits at its final position. It is held there until the player
		// moves past z -1, and step 4 starts once it has returned near its initial position.
		if(player.position.z > -1)
		{
			wall1.position = Vector3.Lerp(wall1.position, wall1InitPos, 5*Time.deltaTime);
		}
		else
		{
			wall1.position = Vector3.Lerp(wall1.position, wall1FinalPos, 5*Time.deltaTime);
		}

		if(Vector3.Distance(wall1.position, wall1InitPos) < 0.005f)
		{
			step = 4;
		}
	}

	public virtual void UpdateStep2()
	{
		wall1.position = Vector3.Lerp(wall1.position, wall1FinalPos, 5*Time.deltaTime);

		if(Vector3.Distance(wall1.position, wall1FinalPos) < 0.005f)
		{
			step = 3;
		}
	}
	
	public virtual void UpdateStep1()
	{
		if(key1_1 == null && key1_2 == null && key1_3 == null)
		{
			step = 2;
		}
	}

	public virtual void OnGUI()
	{
		if(step == 0)
			BuildInfo();
	}
	
	public virtual void BuildInfo()
	{
		GUI.skin = skin;
		
		int boxWidth = Screen.width - 10;
		int boxHeight = Screen.height - 10;
		
		float x = Screen.width/2;
		float y = Screen.height/2;
		
		int halfWidth = boxWidth/2;
		int halfHeight = boxHeight/2;
		
		Rect r = new Rect(x-halfWidth, y-halfHeight, boxWidth, boxHeight);
		GUI.BeginGroup(r);
		GUI.Box (new Rect(0,30,boxWidth,boxHeight), MyString.STRING20);
		
		Vector2 buttonSize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
		
		float w = buttonSize.x * 1.5f;
		float h = buttonSize.y * 2;
		
		if(GUI.Button(new Rect(halfWidth-w/2,boxHeight-h-20,w,h),MyString.STRING14))
		{
			mainCamera.start = true;
			// Both first bombs start at 0.4, faster than the 0.2 used in stage one.
			bomb1.speed = 0.4f;
			bomb2.speed = 0.4f;
			step = 1;
		}
		
		GUI.EndGroup();
	}
}
