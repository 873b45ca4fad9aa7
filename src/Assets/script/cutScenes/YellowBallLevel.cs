/*
 * Runs the level as a numbered step machine from 1 to 7, started by the intro button that OnGUI
 * shows while step is 0. The button starts the camera, baloon1 and the cannon. Update calls the
 * current step's handler, which moves lands or a wall and sets the next step when its condition
 * holds: the player's z position, fly1's destruction, all six balls destroyed, or baloon2
 * destroyed. Step 7 has no exit and keeps moving land5 and the portal.
 */
using System;
using UnityEngine;

[Serializable]
public class  YellowBallLevel : MonoBehaviour
{
	public int step;
	public GUISkin skin;
	public MainCameraScript mainCamera;
	public Transform  player;
    private PlayerShootControl playerScript;
	public Transform  fly1;
	public Transform  land1;
	public Vector3  land1Pos;
	public BaloonUpdate baloon1;
	public CannonUpdate canoon1;
	public Transform  land2;
	public Vector3  land2Pos;
	public LandFalling  land3;
	public BallUpdate yellow1;
	public BallUpdate yellow2;
	public BallUpdate yellow3;
	public BallUpdate yellow4;
	public BallUpdate yellow5;
	public BallUpdate yellow6;
	public Transform  wall1;
	public Vector3  wall1Pos;
	public BaloonUpdate baloon2;
	private Vector3  wall1InitPos;
	public Transform  land5;
	public Vector3  land5Pos;
	public Transform  portal;
    public Font bigFont;
    public virtual void Start()
    {
        playerScript = (PlayerShootControl)player.GetComponent("PlayerShootControl");
        wall1InitPos = wall1.position;
        int textSize = (int)(Screen.height * 0.04f);
        skin.button.fontSize = textSize;
        skin.label.fontSize = textSize;
        skin.box.fontSize = textSize;
    }

	public virtual void Update()
	{
		switch (step)
		{
			case 1 :
			Step1();
			break;
			case 2 :
			Step2();
			break;
			case 3 :
			Step3();
			break;
			case 4 :
			Step4();
			break;
			case 5 :
			Step5();
			break;
			case 6 :
			Step6();
			break;
			case 7 :
			Step7();
			break;
		}
	}
    /// <summary>
    /// Final step: land5 eases toward land5Pos at rate 1, and the portal moves by the same offset
    /// so it stays on the land.
    /// </summary>
    public virtual void Step7()
    {
        Vector3 old = land5.position;
        land5.position = Vector3.Lerp(land5.position, land5Pos, 1 * Time.deltaTime);
        if (portal != null)
            portal.position = portal.position  + (land5.position - old);
    }
	/// <summary>
	/// wall1 eases back to its start. The level waits for baloon2 to be destroyed.
	/// </summary>
	public virtual void Step6()
	{
		wall1.position = Vector3.Lerp(wall1.position, wall1InitPos, 2 * Time.deltaTime);
		if (baloon2 == null)
			step = 7;
	}
	/// <summary>
	/// wall1 eases toward wall1Pos until a grounded player is past z 17.63165.
	/// </summary>
	public virtual void Step5()
	{
		wall1.position = Vector3.Lerp(wall1.position, wall1Pos, 2 * Time.deltaTime);
                if (player.position.z > 17.63165f)
                    if(playerScript.isGrounded)
			step = 6;
	}
	/// <summary>
	/// All six balls must be destroyed. baloon2 then starts moving for step 6.
	/// </summary>
	public virtual void Step4()
	{
                if (yellow1 == null && yellow2 == null && yellow3 == null && yellow4 == null && yellow5 == null && yellow6 == null)
		{
			step = 5;
			baloon2.isMoving = true;
		}
	}
	/// <summary>
	/// land2 eases toward land2Pos. Once a grounded player passes z 5.56, land3 falls and gravity
	/// is enabled on all six balls.
	/// </summary>
	public virtual void Step3()
	{
		land2.position = Vector3.Lerp(land2.position, land2Pos, 1 * Time.deltaTime);
                        if (player.position.z > 5.56f)
                            if (playerScript.isGrounded)
			{

				step = 4;
				land3.landFall = true;
				yellow1.applyGravity = true;
				yellow2.applyGravity = true;
				yellow3.applyGravity = true;
				yellow4.applyGravity = true;
				yellow5.applyGravity = true;
				yellow6.applyGravity = true;
			}
	}
	/// <summary>
	/// land1 eases toward land1Pos at rate 0.5. A grounded player past z -10.80871 is moved by
	/// land1's offset this frame, so they ride it. Step 3 begins once fly1 is destroyed.
	/// </summary>
	public virtual void Step2()
	{
		Vector3 oldPos = land1.position;
		land1.position = Vector3.Lerp(land1.position, land1Pos, .5f * Time.deltaTime);
		if(player.position.z > -10.80871f)
                    if(playerScript.isGrounded)
		player.position = player.position + (land1.position - oldPos);
		if (fly1 == null)
			step = 3;
	}
	/// <summary>
	/// Uses the same z threshold that step 2 uses to carry the player, so riding starts from the
	/// frame after this check passes.
	/// </summary>
	public virtual void Step1()
	{
                if (player.position.z > -10.80871f)
                    if (playerScript.isGrounded)
                {
			step = 2;
                    }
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
        GUI.Box(new Rect(0,30, width, height), MyString.STRING27);
    Vector2 buttonSize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
    float buttonWidth = buttonSize.x * 1.5f;
    float buttonHeight = buttonSize.y * 2;
        // Sets step 1, starts the camera, and sets baloon1 moving and the cannon shooting.
        if (GUI.Button(new Rect(x - (buttonWidth / 2), height - buttonHeight-20, buttonWidth, buttonHeight), MyString.STRING14))
        {
		mainCamera.start = true;
		step = 1;
		baloon1.isMoving = true;
		canoon1.startShooting = true;
       }
          GUI.EndGroup();
        }
}
