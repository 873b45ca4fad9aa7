/*
 * Scripts a level as a state machine on step. Step 0 shows an intro box whose button starts the
 * camera and two bombs. Update then advances on player-position thresholds: it releases bombs,
 * slides land1, and closes or reopens wall1. LaunchBalls, driven by InvokeRepeating, then gives
 * six balls a random z speed one at a time. Once all six are destroyed, wall2 slides into place.
 */
using UnityEngine;

[System.Serializable]
public class StageOneDirector : MonoBehaviour
{
	public int step = 0;

	public MainCameraScript mainCamera;
	public Transform player;
	public BombUpdate bomb0_1;
	public BombUpdate bomb0_0;
	public BombUpdate bomb1;
	public BombUpdate bomb2;
	public BombUpdate bomb3;
	public BallUpdate ball1;
	public BallUpdate ball2;
	public BallUpdate ball3;
	public BallUpdate ball4;
	public BallUpdate ball5;
	public BallUpdate ball6;
	public Transform land1;
	public Vector3 land1FinalPos = Vector3.zero;
	public Transform wall1;
	public Transform wall2;
	public Vector3  wall1FinalPos = Vector3.zero;
	public Vector3  wall2FinalPos = Vector3.zero;

	public GUISkin skin;
	public Font bigFont;
	
	bool moveLand1 = false;
	int moveWall1 = 0;
	Vector3 wall1InitPos = Vector3.zero;

	public virtual void Awake()
	{
		moveWall1 = 0;
		moveLand1 = false;

		// wall1's starting position is kept so the wall can slide back when the player retreats.
		wall1InitPos = wall1.position;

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
			if(player.position.z > 0)
			{
				bomb1.speed = 0.2f;
				step = 2;
			}

		}
		else if(step == 2)
		{
			if(player.position.z > 4.2f)
			{
				// The player must be both past z 4.2 and above y 1.5.
				if(player.position.y > 1.5f)
				{
					bomb2.speed = 0.2f;
					bomb3.speed = 0.2f;
					step = 3;
				
					moveLand1 = true;
				}
			}
		}
		else if(step == 3)
		{
			if(player.position.z > 8.35f)
			{
				// moveWall1 is 0 while idle, 1 while closing and 2 while reopening. Moving past z
				// 8.35 again sets it back to 1.
				moveWall1 = 1;
			}
		}
		else if(step == 4)
		{
			// Step becomes 5 in the same frame, so the schedule starts once: first call after 0.5
			// s, then once a second.
			InvokeRepeating("LaunchBalls", 0.5f, 1);
			step = 5;
		}
		else if(step == 11)
		{
			// Destroyed Unity objects compare equal to null, so this waits until every ball is
			// gone.
			if(ball6 == null && ball5 == null && ball4 == null && ball3 == null && ball2 == null && ball1 == null)
			{
				step = 12;
			}
		}
		else if(step == 12)
		{
			// Each frame covers deltaTime*5 of the remaining distance, about 8% at 60 fps, which
			// gives an easing approach.
			wall2.position = Vector3.Lerp(wall2.position, wall2FinalPos, Time.deltaTime*5);
		}

		if(moveLand1)
		{
			land1.position = Vector3.Lerp(land1.position, land1FinalPos, Time.deltaTime*3);
		}

		if(step == 3 && moveWall1 == 1)
		{
			wall1.position = Vector3.Lerp(wall1.position, wall1FinalPos, Time.deltaTime*5);

			if(player.position.z < 8f)
			{
				moveWall1 = 2;
			}
		
			// Lerp only approaches its target, so a 0.1 distance threshold ends step 3.
			if(Vector3.Distance(wall1.position, wall1FinalPos) < 0.1f)
			{
				step = 4;
			}
		}
		else if(step == 3 && moveWall1 == 2)
		{
			wall1.position = Vector3.Lerp(wall1.position, wall1InitPos, Time.deltaTime*5);
		}
	}

	public virtual float GetRandom()
	{
		// Returns a value in [-0.4, 0.4) whose magnitude is at least 0.1. For example, 0.05
		// becomes 0.1 and -0.07 becomes -0.1.
		float val = Random.Range(-0.4f,0.4f);
		if(Mathf.Abs(val) < 0.1f)
		{
			if(val >= 0)
			{
				val = 0.1f;
			}
			else
			{
				val = -0.1f;
			}
		}
		return val;
	}

	public virtual void LaunchBalls()
	{
		// Each call launches one ball and advances step. Step 10 cancels the repeat and launches
		// the sixth ball.
		if(step == 5)
		{
			ball1.currentSpeed.z = GetRandom();
			step = 6;
		}
		else if(step == 6)
		{
			ball2.currentSpeed.z = GetRandom();
			step = 7;
		}
		else if(step == 7)
		{
			ball3.currentSpeed.z = GetRandom();
			step = 8;
		}
		else if(step == 8)
		{
			ball4.currentSpeed.z = GetRandom();
			step = 9;
		}
		else if(step == 9)
		{
			ball5.currentSpeed.z = GetRandom();
			step = 10;
		}
		else if(step == 10)
		{
			CancelInvoke("LaunchBalls");
			ball6.currentSpeed.z = GetRandom();
			step = 11;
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
		// The box starts 30 px down at full height, so its bottom 30 px fall outside the group and
		// are clipped.
		GUI.Box (new Rect(0,30,boxWidth,boxHeight), MyString.STRING18);
		
		// The button is 1.5 times the text width and twice its height, centred horizontally and 20
		// px above the bottom of the group.
		Vector2 buttonSize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
		
		float w = buttonSize.x * 1.5f;
		float h = buttonSize.y * 2;
		
		if(GUI.Button(new Rect(halfWidth-w/2,boxHeight-h-20,w,h),MyString.STRING14))
		{
			mainCamera.start = true;
			step = 1;
			bomb0_1.speed = 0.2f;
			bomb0_0.speed = 0.2f;
		}
		
		GUI.EndGroup();
	}
}
