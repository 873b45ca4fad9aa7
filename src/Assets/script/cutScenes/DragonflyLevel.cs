/*
 * Runs the level as a numbered step machine from 1 to 11, started by the intro button that OnGUI
 * shows while step is 0. Steps 1 to 4 release a dragonfly and then bombs and a balloon. land1
 * carries the unreleased bombs until it arrives, and step 4 waits for all of them and baloon1 to
 * be destroyed. Steps 5 to 11 form a climb: each step slides one land out to a fixed z and returns
 * the one below to its start. The step advances when the grounded player's y lies between that
 * land and the next. A grounded fall below land2 sends the climb back to step 5, which resets
 * lands 3 to 7. Start caches the starting positions of lands 2 to 7.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class  DragonflyLevel : MonoBehaviour
{
	public int step;
	public GUISkin skin;
	public MainCameraScript mainCamera;
	public Transform  player;
	public DragonflyUpdate fly1;
	public BombUpdate bomb1;
	public BombUpdate bomb2;
	public BombUpdate bomb3;
	public BombUpdate bomb4;
	public BombUpdate bomb5;
	public Transform  bomb2Transform;
	public Transform  bomb3Transform;
	public Transform  bomb4Transform;
	public Transform  bomb5Transform;
	public Transform  land1;
	public Vector3  land1Pos;
	public BaloonUpdate baloon1;
	public Vector3  baloon1Pos;
	public Transform  baloon1Transform;
	public BaloonUpdate baloon2;
	public Transform  land2;
	private Vector3  land2InitPos;
	public Transform  land3;
	private Vector3  land3InitPos;
	public Transform  land4;
	private Vector3  land4InitPos;
	public Transform  land5;
	private Vector3  land5InitPos;
	public Transform  land6;
	private Vector3  land6InitPos;
	public Transform  land7;
	private Vector3  land7InitPos;
	public Transform  portal;
	public DragonflyUpdate fly2;
	public DragonflyUpdate fly3;
	public Transform  fly3Transform;
    private PlayerShootControl playerScript;
	/// <summary>
	/// Set once, when land1 arrives. From then on the bombs stop riding land1 and their speeds are
	/// not set again.
	/// </summary>
	private bool  bombMove;
    /// <summary>
    /// Once true in step 11, land6 eases back to its start every frame. Step 10 clears it before
    /// step 11 begins.
    /// </summary>
    private bool land6ToInit;
    public Font bigFont;
	public virtual void Start()
	{
		land2InitPos = land2.position;
		land3InitPos = land3.position;
		land4InitPos = land4.position;
		land5InitPos = land5.position;
		land6InitPos = land6.position;
		land7InitPos = land7.position;
		playerScript = (PlayerShootControl) player.GetComponent("PlayerShootControl");
                int textSize = (int)(Screen.height * 0.04f);
                skin.button.fontSize = textSize;
                skin.label.fontSize = textSize;
                skin.box.fontSize = textSize;
	}
	/// <summary>
	/// Step 0 and any value above 11 run nothing here; step 0 only shows the intro.
	/// </summary>
	public virtual void Update()
	{
		switch (step)
		{
			case 1:  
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
			case 8 :
			Step8();
			break;
			case 9 :
			Step9();
			break;
			case 10 :
			Step10();
			break;
			case 11 :
			Step11();
			break;
		}
	}
    /// <summary>
    /// land7 slides to x 0, z -8.5, keeping its y, and the portal and fly3 move by the same offset.
    /// A grounded player below land2 resets the climb to step 5. A grounded player above land7
    /// starts land6 returning. The else belongs to the inner y test.
    /// </summary>
    public virtual void Step11()
    {
        Vector3 old = land7.position;
        land7.position = Vector3.Lerp(land7.position, new Vector3(0, land7.position.y, -8.5f), 3 * Time.deltaTime);
        if (portal != null)
            portal.position = portal.position  + (land7.position - old);
        if (fly3Transform != null)
            fly3Transform.position = fly3Transform.position + (land7.position - old);
        if (playerScript.isGrounded)
            if (player.position.y < land2.position.y)
                step = 5;
            else
            if (player.position.y > land7.position.y)
                land6ToInit = true;
        if (land6ToInit)
            land6.position = Vector3.Lerp(land6.position, land6InitPos, 3 * Time.deltaTime);
    }
    /// <summary>
    /// land5 eases back to its start. A grounded fall below land2 sets step 5, but if baloon2 is
    /// destroyed in the same frame, the check after it sets 11 instead.
    /// </summary>
    public virtual void Step10()
    {
	land5.position = Vector3.Lerp(land5.position, land5InitPos, 3 * Time.deltaTime);
        if (playerScript.isGrounded)
            if (player.position.y < land2.position.y)
                step = 5;
        if (baloon2 == null)
        {
            step = 11;
            land6ToInit = false;
            // Started by name, so it needs the method name spelled exactly. fly3 starts 1.5 s
            // later, and only if it still exists then.
            StartCoroutine("Fly3Delay");
        }
    }
    public virtual IEnumerator Fly3Delay()
    {
        yield return new WaitForSeconds(1.5f);
        if (fly3 != null)
            fly3.isMoving = true;
    }
    /// <summary>
    /// Same climb pattern: land6 slides out and land4 returns. Step 10 begins when the player is
    /// grounded between land6 and land7.
    /// </summary>
    public virtual void Step9()
    {
        land6.position = Vector3.Lerp(land6.position, new Vector3(0, land6.position.y, -12), 3 * Time.deltaTime);
        land4.position = Vector3.Lerp(land4.position, land4InitPos, 3 * Time.deltaTime);
        if (playerScript.isGrounded)
        {
            if (player.position.y >= land6.position.y)
                if (player.position.y < land7.position.y)
                {
                    step = 10;
                    return;
                }
            if (player.position.y < land2.position.y)
                step = 5;
        }
    }
    /// <summary>
    /// land5 slides out and land3 returns. Step 9 begins when the player is grounded between land5
    /// and land6.
    /// </summary>
    public virtual void Step8()
    {
        land5.position = Vector3.Lerp(land5.position, new Vector3(0, land5.position.y, -8.5f), 3 * Time.deltaTime);
        land3.position = Vector3.Lerp(land3.position, land3InitPos, 3 * Time.deltaTime);
        if (playerScript.isGrounded)
        {
            if (player.position.y >= land5.position.y)
                if (player.position.y < land6.position.y)
                {
                    step = 9;
                    return;
                }
            if (player.position.y < land2.position.y)
                step = 5;
        }
    }
    /// <summary>
    /// land4 slides out and land2 returns to its start. Reaching the band between land4 and land5
    /// sets step 8 and starts fly2 if it still exists.
    /// </summary>
    public virtual void Step7()
    {
        land4.position = Vector3.Lerp(land4.position, new Vector3(0, land4.position.y, -12), 3 * Time.deltaTime);
        land2.position = Vector3.Lerp(land2.position, land2InitPos, 3 * Time.deltaTime);
        if (playerScript.isGrounded)
        {
            if (player.position.y >= land4.position.y)
                if (player.position.y < land5.position.y)
                {
                    step = 8;
                    if (fly2 != null)
                        fly2.isMoving = true;
                    return;
                }
            if (player.position.y < land2.position.y)
                step = 5;
        }
    }
    /// <summary>
    /// land3 slides out to z -8.5. Step 7 begins when the player is grounded between land3 and
    /// land4.
    /// </summary>
    public virtual void Step6()
    {
        land3.position = Vector3.Lerp(land3.position, new Vector3(0, land3.position.y, -8.5f), 3 * Time.deltaTime);
        if (playerScript.isGrounded)
        {
            if (player.position.y >= land3.position.y)
                if (player.position.y < land4.position.y)
                {
                    step = 7;
                    return;
                }
            if (player.position.y < land2.position.y)
                step = 5;
        }
    }
    /// <summary>
    /// land2 slides out to z -12, and lands 3 to 7 ease back to their starts. This makes step 5
    /// both the start of the climb and the reset after a fall. Step 6 begins when the player is
    /// grounded with y from land2 up to land3.
    /// </summary>
    public virtual void Step5()
    {
        land2.position = Vector3.Lerp(land2.position, new Vector3(0, land2.position.y, -12), 3 * Time.deltaTime);
        land3.position = Vector3.Lerp(land3.position, land3InitPos, 3 * Time.deltaTime);
        land4.position = Vector3.Lerp(land4.position, land4InitPos, 3 * Time.deltaTime);
        land5.position = Vector3.Lerp(land5.position, land5InitPos, 3 * Time.deltaTime);
        land6.position = Vector3.Lerp(land6.position,land6InitPos , 3 * Time.deltaTime);
        land7.position = Vector3.Lerp(land7.position, land7InitPos, 3 * Time.deltaTime);
        if (playerScript.isGrounded)
        if(player.position.y >= land2.position.y)
            if(player.position.y < land3.position.y)
            step = 6;
    }
    /// <summary>
    /// Bombs 2 to 5 and baloon1 must all be destroyed before the climb starts.
    /// </summary>
    public virtual void Step4()
    {
        if (bomb2 == null && bomb3 == null && bomb4 == null && bomb5 == null && baloon1 == null)
        {
            baloon2.isMoving = true;
            step = 5;
        }
    }
    /// <summary>
    /// baloon1 eases toward baloon1Pos and land1 toward land1Pos. Until bombMove is set, bombs 2 to
    /// 5 ride land1. Once land1 is within 0.01, those bombs are released once. After that, when the
    /// balloon is within 0.02 of its target, step 4 begins and the balloon starts moving.
    /// </summary>
    public virtual void Step3()
    {
        baloon1Transform.position = Vector3.Lerp(baloon1Transform.position, baloon1Pos, 2 * Time.deltaTime);
        // The offset is taken as the Lerp result minus the current position, so land1 and every
        // carried bomb move by the same amount and keep their spacing.
        Vector3 dp = Vector3.Lerp(land1.position, land1Pos, 3 * Time.deltaTime) - land1.position;
        land1.position = land1.position + dp;
        if (!bombMove)
        {
            if (bomb2Transform != null)
                bomb2Transform.position = bomb2Transform.position + dp;
            if (bomb3Transform != null)
                bomb3Transform.position = bomb3Transform.position + dp;
            if (bomb4Transform != null)
                bomb4Transform.position = bomb4Transform.position + dp;
            if (bomb5Transform != null)
                bomb5Transform.position = bomb5Transform.position + dp;
        }
        float dis = Vector3.Distance(land1.position, land1Pos);
        if (dis < 0.01f)
        {
            if (!bombMove)
            {
                if (bomb2 != null)
                    bomb2.speed = 0.5f;
                if (bomb3 != null)
                    bomb3.speed = 0.5f;
                if (bomb4 != null)
                    bomb4.speed = 0.5f;
                if (bomb5 != null)
                    bomb5.speed = 0.5f;
                bombMove = true;
            }
            dis = Vector3.Distance(baloon1Transform.position, baloon1Pos);
            if (dis < 0.02f)
            {
                step = 4;
                baloon1.isMoving = true;
            }
        }
    }
    /// <summary>
    /// Waits for fly1 to be destroyed.
    /// </summary>
    public virtual void Step2()
    {
        if (fly1 == null)
            step = 3;
    }
    public virtual void Step1()
    {
        // Releases bomb1 the first frame the player passes z -12.
        if(player.position.z > -12)
        {
            bomb1.speed = 0.5f;
            step = 2;
        }
    }
    public virtual void OnGUI()
    {
        if (step == 0)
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
        GUI.Box(new Rect(0, 30, width, height), MyString.STRING26);
        Vector2 buttonSize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
        float buttonWidth = buttonSize.x*1.5f;
        float buttonHeight = buttonSize.y * 2;
        // Sets fly1 and baloon2 moving and starts the camera.
        if (GUI.Button(new Rect(x - (buttonWidth / 2), height - buttonHeight-20, buttonWidth, buttonHeight), MyString.STRING14))
        {
            mainCamera.start = true;
            step = 1;
            fly1.isMoving = true;
            baloon2.isMoving = true;
        }
        GUI.EndGroup();
    }
}
