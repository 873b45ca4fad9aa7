/*
 * Scripts a level as a state machine on step. Step 0 shows an intro box. Step 1 releases six bombs
 * once the player passes z -4. Step 2 creeps land1 forward, then pulls it back when the player
 * passes z 3 and showers twelve balls. Step 3 waits for z 11. Step 4 slides land2, then releases
 * two bombs and spawns five yellow balls one per second. Step 5 waits until no object tagged Keys
 * remains, and step 6 slides wall1 shut. ballCount is shared by both spawners.
 */
using UnityEngine;

[System.Serializable]
public class StageTwoDirector : MonoBehaviour
{
	public int step = 0;

	public GUISkin skin;

	public MainCameraScript mainCamera;
	public Transform player;
	public BombUpdate bomb1;
	public BombUpdate bomb2;
	public BombUpdate bomb3;
	public BombUpdate bomb4;
	public BombUpdate bomb5;
	public BombUpdate bomb6;
	public BombUpdate bomb7;
	public BombUpdate bomb8;
	public Transform ballPrefab;
	public Transform ballYellowPrefab;
	public Transform land1;
	public Vector3 land1FinalPos = Vector3.zero;
	public Transform land2;
	public Vector3 land2FinalPos = Vector3.zero;
	public Transform wall1;
	public Vector3 wall1FinalPos = Vector3.zero;

	public Font bigFont;

	Vector3 land1InitPos = Vector3.zero;

	int ballCount = 0;

	public virtual void Start()
	{
		land1InitPos = land1.position;
		// This edits the prefab itself, so every yellow clone made later has gravity on.
		BallUpdate bu = (BallUpdate)ballYellowPrefab.GetComponent("BallUpdate");
		bu.applyGravity = true;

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
	}

	public virtual void UpdateStep6()
	{
		wall1.position = Vector3.Lerp(wall1.position, wall1FinalPos, 5*Time.deltaTime);
		
		if(Vector3.Distance(wall1.position, wall1FinalPos) < 0.01f)
		{
			step = 7;
		}
	}
	
	public virtual void UpdateStep5()
	{
		if(ballCount >= 5)
		{
			GameObject[] g = GameObject.FindGameObjectsWithTag("Keys");
			// FindGameObjectsWithTag gives an empty array when no object is tagged, and the Length
			// test catches that case.
			if(g == null)
			{
				step = 6;
			}
			else if(g.Length <= 0)
			{
				step = 6;
			}
		}
	}

	public virtual void LaunchYellowBalls()
	{
		// Yellow balls appear at z 11, 11.5 and so on up to 13.
		Instantiate(ballYellowPrefab, new Vector3(0, -0.5f, 11 + ballCount*0.5f), Quaternion.identity);
		ballCount++;

		if(ballCount >= 5)
		{
			CancelInvoke("LaunchYellowBalls");
		}
	}

	public virtual void UpdateStep4()
	{
		land2.position = Vector3.Lerp(land2.position, land2FinalPos, 5*Time.deltaTime);
		
		// A 0.002 threshold ends the slide, since Lerp never reaches its target exactly.
		if(Vector3.Distance(land2.position, land2FinalPos) <= 0.002f)
		{
			step = 5;
			bomb7.speed = 0.3f;
			bomb8.speed = 0.3f;
			// ballCount may still hold the count from LaunchBalls (up to 12), which would pass
			// step 5's >= 5 test before any yellow ball had spawned.
			ballCount = 0;

			InvokeRepeating("LaunchYellowBalls", 0.1f, 1);
		}
	}

	public virtual void UpdateStep3()
	{
		if(player.position.z > 11)
		{
			step = 4;
		}
	}

	public virtual void UpdateStep2()
	{
		if(player.position.z < 3)
		{
			// 0.06*deltaTime is about 0.1% of the remaining distance per frame at 60 fps, a very
			// slow creep.
			land1.position = Vector3.Lerp(land1.position, land1FinalPos, 0.06f*Time.deltaTime);
		}
		else
		{
			land1.position = Vector3.Lerp(land1.position, land1InitPos, 5*Time.deltaTime);

			// This branch runs every frame, and IsInvoking keeps it from adding a second schedule
			// while one is active.
			if(IsInvoking("LaunchBalls") == false)
			{
				InvokeRepeating("LaunchBalls", 0.1f, 0.25f);
				ballCount = 0;
				
				PlayerShootControl pst = (PlayerShootControl)player.GetComponent("PlayerShootControl");
				// The fall limit changes at the same moment the ball shower is scheduled.
				pst.fallLimit = -4.5f;
			}

			if(Mathf.Abs(Vector3.Distance(land1.position, land1InitPos)) < 0.1f)
			{
				step = 3;
			}
		}
	}

	public virtual void LaunchBalls()
	{
		// The prefab is edited before each spawn, so the clone copies applyGravity and a score of
		// 1.
		BallUpdate bu = (BallUpdate)ballPrefab.GetComponent("BallUpdate");
		bu.applyGravity = true;
		bu.score = 1;
		// Twelve balls spawn at z 3.3, 3.8 and so on up to 8.8, four per second.
		Instantiate(ballPrefab, new Vector3(0, 2, 3.3f + ballCount*0.5f), Quaternion.identity);
		ballCount++;

		if(ballCount >= 12)
		{
			CancelInvoke("LaunchBalls");
		}
	}
	
	public virtual void UpdateStep1()
	{
		// Passing z -4 releases all six bombs at once, in a single frame.
		if(player.position.z > -4)
		{
			bomb1.speed = 0.4f;
			bomb2.speed = 0.4f;
			bomb3.speed = 0.4f;
			bomb4.speed = 0.4f;
			bomb5.speed = 0.4f;
			bomb6.speed = 0.4f;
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
		
		GUI.Box (new Rect(0,30,boxWidth,boxHeight), MyString.STRING19);
		
		Vector2 buttonSize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
		
		float w = buttonSize.x * 1.5f;
		float h = buttonSize.y * 2;
		
		if(GUI.Button(new Rect(halfWidth-w/2,boxHeight-h-20,w,h),MyString.STRING14))
		{
			mainCamera.start = true;
			step = 1;
		}
		
		GUI.EndGroup();
	}
}
