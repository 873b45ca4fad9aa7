/*
 * Runs the level as a numbered step machine, started from the intro button that OnGUI shows while
 * step is 0. The button sets bombs 1 to 4 moving and both cannons shooting. Update calls the
 * current step's handler, and each handler sets the next step once its condition holds: both
 * cannons destroyed, the player past a z threshold, the cannon body destroyed, all five remaining
 * bombs gone, and land3 in place. While step is below 4, cannon1Body also sweeps back and forth.
 * Start caches wall1's position and the player's PlayerShootControl before any step runs.
 */
using System;
using UnityEngine;

[Serializable]
public class BombCannonLevel : MonoBehaviour
{
	public int step;
    public Transform  player;
    public MainCameraScript mainCamera;
    public GUISkin skin;
    public BombUpdate bomb1;
    public BombUpdate bomb2;
    public BombUpdate bomb3;
    public CannonUpdate cannon1;
    public CannonUpdate cannon2;
    private bool bombMove;
    public BombUpdate bomb4;
    public BombUpdate bomb5;
    public BombUpdate bomb6;
    public BombUpdate bomb7;
    public BombUpdate bomb8;
    public Transform wall1;
    public Vector3 wall1Pos;
    private Vector3 wall1InitPos;
    private PlayerShootControl playerScript;
    public Transform wall2;
    public Vector3 wall2Pos;
    public LandFalling land1;
    public LandFalling land2;
    public Transform land3;
    public Vector3 land3Pos;
    public Transform cannon1Body;
    public float cannon1AngleMin;
    public float cannon1AngleMax;
    public float cannon1RotSpeed;
    /// <summary>
    /// True while the sweep is turning up toward cannon1AngleMax.
    /// </summary>
    private bool cannon1IncAngle;
    public Font bigFont;
    public BombCannonLevel()
    {
        cannon1AngleMin = 150;
        cannon1AngleMax = 210;
        cannon1RotSpeed = 15;
        cannon1IncAngle = true;
    }
    public virtual void Start()
    {
        wall1InitPos = wall1.position;
        playerScript = (PlayerShootControl)player.GetComponent(typeof(PlayerShootControl));
        int textSize = (int) (Screen.height * 0.04f);
        skin.button.fontSize = textSize;
        skin.label.fontSize = textSize;
        skin.box.fontSize = textSize;
    }
    /// <summary>
    /// Each frame sets y to 0 and z to 180, then turns x by cannon1RotSpeed * deltaTime in the
    /// current direction. Angles above 270 read as negative, so 350 becomes -10. Example: at 205
    /// with deltaTime 0.4, x reaches 211, which passes 210, so the direction flips to decreasing.
    /// </summary>
    public virtual void RotateCannon1()
    {
        if (cannon1Body != null)
        {
            float angle;
            Vector3 angles = cannon1Body.localEulerAngles;
            angles.y = 0;
            cannon1Body.localEulerAngles = angles;
            angles = cannon1Body.localEulerAngles;
            angles.z = 180;
            cannon1Body.localEulerAngles = angles;
            if (cannon1IncAngle)
            {
                angles = cannon1Body.localEulerAngles;
                angles.x = angles.x + cannon1RotSpeed * Time.deltaTime;
                cannon1Body.localEulerAngles = angles;
                angle = cannon1Body.localEulerAngles.x;
                if (angle > 270)
                    angle -= 360;
                if (angle > cannon1AngleMax)
                    cannon1IncAngle = false;
            }
            else
            {
                angles = cannon1Body.localEulerAngles;
                angles.x = angles.x - cannon1RotSpeed * Time.deltaTime;
                cannon1Body.localEulerAngles = angles;
                angle = cannon1Body.localEulerAngles.x;
                if (angle > 270)
                    angle -= 360;
                if (angle < cannon1AngleMin)
                    cannon1IncAngle = true;
            }
        }
    }
    public virtual void Update()
    {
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
        // The cannon sweeps during steps 0 to 3. Step 3 ends only when cannon1Body is destroyed,
        // which also disables the null check inside RotateCannon1.
        if (step < 4)
            RotateCannon1();
    }
    /// <summary>
    /// land3 eases toward land3Pos, and only the y gap is tested against 0.05. Update has no
    /// handler for step 6, so every scripted motion stops there.
    /// </summary>
    public virtual void UpdateStep5()
    {
        land3.position = Vector3.Lerp(land3.position, land3Pos, 3 * Time.deltaTime);
        float dis = Mathf.Abs(land3.position.y - land3Pos.y);
        if ( dis < 0.05f)
            step = 6;
    }
    /// <summary>
    /// wall2 eases in each frame. When bombs 4 to 8 are all destroyed, step 5 begins. Until then,
    /// the first frame the player passes z -3 makes land1 and land2 fall and sets all five bombs
    /// moving; bombMove keeps that from repeating.
    /// </summary>
    public virtual void UpdateStep4()
    {
        wall2.position = Vector3.Lerp(wall2.position, wall2Pos, 3 * Time.deltaTime);
        if (bomb4 == null && bomb5 == null && bomb6 == null && bomb7 == null && bomb8 == null)
           step = 5;
        else
            if (!bombMove)
            if (player.position.z > -3)
        {
            bombMove = true;
            land1.landFall = true;
            land2.landFall = true;
            bomb4.speed = 0.5f;
            bomb5.speed = 0.5f;
            bomb6.speed = 0.5f;
            bomb7.speed = 0.5f;
            bomb8.speed = 0.5f;
        } 
    }
    /// <summary>
    /// wall1 eases back to its start. The level waits until cannon1Body is destroyed.
    /// </summary>
    public virtual void UpdateStep3()
    {
        wall1.position = Vector3.Lerp(wall1.position, wall1InitPos, 3 * Time.deltaTime);
        if (cannon1Body == null)
            step = 4;
    }
    /// <summary>
    /// wall1 eases toward wall1Pos until the player passes z -7.289395.
    /// </summary>
    public virtual void UpdateStep2()
    {
        wall1.position = Vector3.Lerp(wall1.position, wall1Pos, 3 * Time.deltaTime);
        if (player.position.z > -7.289395f)
            step = 3;
    }
    /// <summary>
    /// Both cannons must be destroyed.
    /// </summary>
    public virtual void UpdateStep1()
    {
        if (cannon1 == null && cannon2 == null)
            step = 2;
    }
    public virtual void OnGUI()
    {
	if(step == 0)
	{
		BuildInfo();
	}
    }
    public virtual void BuildInfo()
    {
        GUI.skin = skin;
        int width = Screen.width - 10;
        int height = Screen.height - 10;
        float x1 = Screen.width / 2;
        float y1 = Screen.height / 2;
        int x = width / 2;
        int y = height / 2;
        GUI.BeginGroup(new Rect(x1 - x, y1 - y, width, height));
        GUI.Box(new Rect(0, 30,width, height), MyString.STRING23);
        Vector2 buttonSize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
        float buttonWidth = buttonSize.x * 1.5f;
        float buttonHeight = buttonSize.y*2;
        // Starts bombs 1 to 4 and both cannons. Bombs 5 to 8 stay still until step 4 releases
        // them.
        if (GUI.Button(new Rect(x - (buttonWidth / 2), height - buttonHeight-20, buttonWidth, buttonHeight), MyString.STRING14))
        {
            step = 1;
            mainCamera.start = true;
            bomb1.speed = 0.5f;
            bomb2.speed = 0.5f;
            bomb3.speed = 0.5f;
            bomb4.speed = 0.5f;
            cannon1.startShooting = true;
            cannon2.startShooting = true;
        }
        GUI.EndGroup();
    }
}
