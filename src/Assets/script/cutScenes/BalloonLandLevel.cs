/*
 * Runs the level as a numbered step machine. While step is 0, OnGUI shows an intro box whose
 * button starts the camera and the balloon and sets step 1. Each frame Update calls the handler
 * for the current step, then UpdateLands. Each handler advances step once its condition holds: the
 * balloon is destroyed, the player lands, the player passes a z threshold, or the wall arrives.
 * Start caches the starting positions and the player's PlayerShootControl, which the step handlers
 * read, so it must run before Update.
 */
using System;
using UnityEngine;

[Serializable]
public class BalloonLandLevel : MonoBehaviour
{
	/// <summary>
	/// 0 shows the intro; 1 to 5 are dispatched in Update. Any other value only runs UpdateLands.
	/// </summary>
	public int step;
    public Transform  player;
    public MainCameraScript mainCamera;
    public GUISkin skin;
    public BaloonUpdate baloon1;
    public Transform land1;
    public Vector3 land1Pos;
    private Vector3 land1InitPos;
    public Transform wall1;
    public Vector3 wall1Pos;
    private Vector3 wall1InitPos;
    public Transform land2;
    public Vector3 land2Pos1;
    /// <summary>
    /// Captured in Start from land2's scene position. land2 travels back and forth between
    /// land2Pos1 and this point.
    /// </summary>
    private Vector3 land2Pos2;
    private bool land2ToPos1;
    public Transform land3;
    public Vector3 land3Pos1;
    private Vector3 land3Pos2;
    private bool land3ToPos1;
    public Transform cannon1;
    public Transform land4;
    public Vector3 land4Pos;
    public Vector3 land4InitPos;
    public Font bigFont;
    private PlayerShootControl playerScript;
    /// <summary>
    /// Both flags start true, so each platform's first leg heads toward its Pos1 target.
    /// </summary>
    public BalloonLandLevel()
    {
        land2ToPos1 = true;
        land3ToPos1 = true;
    }
    public virtual void Start()
    {
        land1InitPos = land1.position;
        playerScript = (PlayerShootControl) player.GetComponent(typeof(PlayerShootControl));
        wall1InitPos = wall1.position;
        land2Pos2 = land2.position;
        land3Pos2 = land3.position;
        land4InitPos = land4.position;
        // Font size is 4% of screen height, so 1080 px gives (int)43.2 = 43.
        int textSize = (int) (Screen.height * 0.04f);
        skin.button.fontSize = textSize;
        skin.label.fontSize = textSize;
        skin.box.fontSize = textSize;
    }
    public virtual void UpdateLands()
    {
        Vector3 desPos = land2Pos2;
        Vector3 oldPos = land2.position;
        if (land2ToPos1)
            desPos = land2Pos1;
        // A Lerp with t = 0.5 * deltaTime covers a fraction of the remaining distance each frame,
        // so the platform slows as it nears the target. The flag flips only once the platform is
        // within 0.01 of it.
        land2.position = Vector3.Lerp(land2.position, desPos, 0.5f * Time.deltaTime);
        float dis = Vector3.Distance(land2.position, desPos);
        if (dis < 0.01f)
            land2ToPos1 = !land2ToPos1;
        desPos = land3Pos2;
        if (land3ToPos1)
            desPos = land3Pos1;
        Vector3 oldPos2 = land3.position;
        land3.position = Vector3.Lerp(land3.position, desPos, 0.8f * Time.deltaTime);
        dis = Vector3.Distance(land3.position, desPos);
        if (dis < 0.01f)
            land3ToPos1 = !land3ToPos1;
        // A grounded player inside the z range is carried by whichever platform their y band
        // matches. The platform's movement this frame is added to the player's position. The land3
        // band is tested first and returns, so at most one platform carries the player.
        if (player != null)
            if (player.position.z > -0.3077917f)
                if (player.position.z < 8.413365f)
                if (playerScript.isGrounded)
                {
                    if (player.position.y > 2.58605f)
                        if (player.position.y < 3.030426f)
                    {
                        player.position = player.position  + (land3.position - oldPos2);
                        return;
                    }
                    if (player.position.y > 1.874591f)
                        if (player.position.y < 2.58605f)
                        player.position = player.position + (land2.position - oldPos);
                }
    }
    /// <summary>
    /// The step handler runs before UpdateLands, so in step 5 both land4's motion and the platform
    /// carrying apply in the same frame.
    /// </summary>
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
	UpdateLands();
    }
    /// <summary>
    /// Acts only after cannon1 is destroyed, which Unity's == null reports. While a grounded player
    /// stands above land4 with z below 9.185612, land4 eases back toward its start and carries the
    /// player. Otherwise it eases toward land4Pos at three times that rate. Nothing leaves this
    /// step.
    /// </summary>
    public virtual void UpdateStep5()
    {
        if (cannon1 == null)
        {
            if (player.position.y > land4.position.y)
                if (playerScript.isGrounded)
                    if (player.position.z < 9.185612f)
                    {
                        // The offset is taken as the Lerp result minus the current position, so
                        // the same offset moves both the land and the player.
                        Vector3 dis = Vector3.Lerp(land4.position, land4InitPos, 0.5f * Time.deltaTime) - land4.position;
                        land4.position = land4.position  + dis;
                        player.position = player.position  + dis;
                        return;
                    }
            land4.position = Vector3.Lerp(land4.position, land4Pos, 3 * Time.deltaTime);
        }
    }
    /// <summary>
    /// The wall closes toward wall1Pos only while the player is past z -0.3892521; otherwise it
    /// eases back to its start. It must get within 0.03 to reach step 5.
    /// </summary>
    public virtual void UpdateStep4()
    {
        bool setWall = false;
        if (player.position.z > -0.3892521f)
            setWall = true;
        if (setWall)
        {
            wall1.position = Vector3.Lerp(wall1.position, wall1Pos, 5 * Time.deltaTime);
            float dis = Vector3.Distance(wall1.position, wall1Pos);
            if (dis < 0.03f)
                step = 5;
        }
        else
            wall1.position = Vector3.Lerp(wall1.position, wall1InitPos, 5 * Time.deltaTime);
    }
    /// <summary>
    /// land1 eases back to its start, carrying a grounded player. While z is inside (-9, -0.7) the
    /// early return blocks the step check. In the gap from -0.7 to -0.389252 nothing happens, and
    /// past that point step becomes 4.
    /// </summary>
    public virtual void UpdateStep3()
    {
        Vector3 oldPos = land1.position;
        land1.position = Vector3.Lerp(land1.position, land1InitPos, 2 * Time.deltaTime);
	if(player.position.z > -9)
		if(player.position.z < -0.7f)
		{
			if (playerScript.isGrounded)
				player.position = player.position + (land1.position - oldPos);
			return;
		}
	if(player.position.z > -0.389252f)
		step = 4;
    }
    /// <summary>
    /// land1 moves toward land1Pos. Step 3 begins once the player is grounded with z above -9.
    /// </summary>
    public virtual void UpdateStep2()
    {
	land1.position = Vector3.Lerp(land1.position, land1Pos, 2 * Time.deltaTime);
	if(player.position.z > -9)
		if(playerScript.isGrounded)
			step = 3;
    }
    /// <summary>
    /// Waits for the balloon to be destroyed.
    /// </summary>
    public virtual void UpdateStep1()
    {
        if (baloon1 == null)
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
        // Screen.width / 2 is integer division done before the conversion to float.
        float x1 = Screen.width / 2;
        float y1 = Screen.height / 2;
        int x = width / 2;
        int y = height / 2;
        // Centres the group with a 5 px margin. With width 1920 the group is 1910 wide, x1 = 960
        // and x = 955, so the group starts at 5.
        GUI.BeginGroup(new Rect(x1 - x, y1 - y, width, height));
        GUI.Box(new Rect(0, 30, width, height), MyString.STRING25);
        Vector2 buttonSize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
        // The button is 1.5 times as wide and twice as tall as its text, centred horizontally and
        // 20 px above the group's bottom.
        float buttonWidth = buttonSize.x*1.5f;
        float buttonHeight = buttonSize.y * 2;
        if (GUI.Button(new Rect(x - (buttonWidth / 2), height - buttonHeight - 20, buttonWidth, buttonHeight), MyString.STRING14))
        {
            // Setting step to 1 stops OnGUI from drawing this intro on later frames.
            mainCamera.start = true;
            step = 1;
            baloon1.isMoving = true;
        }
        GUI.EndGroup();
    }
}
