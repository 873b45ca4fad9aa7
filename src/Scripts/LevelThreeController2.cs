/*
 * Drives a level through numbered steps. Step 0 shows the intro panel. Update dispatches steps 1
 * to 10, runs CheckPlayer once step passes 5, and on every frame oscillates land3 and land4 and
 * carries a grounded player riding them. Awake records the placed positions of land5 through
 * land11 and wall2, then parks those lands at z = 45 and lifts wall2, so later steps can slide
 * them back in. From step 4 on, CreateNextYellow spawns a yellow ball on each land as it arrives
 * and advances step, and each following step waits for that ball to be gone before bringing the
 * next land in. Standing below land5 returns the level to step 3, which clears the chain.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelThreeController2 : MonoBehaviour
{
    /// <summary>
    /// Current phase. Step 11 is reached but has no Step method, so from then on only CheckPlayer
    /// and the land3/land4 motion run.
    /// </summary>
    public int step;

    public Transform player;

    public PlayerShootControl playerScript;

    public MainCameraScript mainCamera;

    public GUISkin skin;

    public BallUpdate ball1;

    public BallUpdate ball2;

    public Cannon2Update spin1;

    public Transform wall1;

    public Vector3 wall1Pos;

    public BombUpdate bomb1;

    public BombUpdate bomb2;

    public StingflyUpdate sting1;

    public StingflyUpdate sting2;

    public Transform land2;

    public Vector3 land2Pos;

    public Transform land3;

    private Vector3 land3Pos1;

    private Vector3 land3Pos2;

    public Transform land4;

    private Vector3 land4Pos1;

    private Vector3 land4Pos2;

    /// <summary>
    /// Shared direction flag for land3 and land4, flipped only by land3's arrival.
    /// </summary>
    private bool toPos2 = true;

    public Transform land5;

    public Transform land6;

    public Transform land7;

    public Transform land8;

    public Transform land9;

    public Transform land10;

    public Transform land11;

    public Vector3 land5Pos;

    public Vector3 land6Pos;

    public Vector3 land7Pos;

    public Vector3 land8Pos;

    public Vector3 land9Pos;

    public Vector3 land10Pos;

    public Vector3 land11Pos;

    public BallUpdate yellow10;

    public Vector3 yellow10Pos;

    public BallUpdate nextYellow;

    public Transform yellowPrefab;

    public Transform wall2;

    public Vector3 wall2Pos;

    public CannonUpdate cannon1;

    public CannonUpdate cannon2;

    public Font bigFont;

    public virtual void Awake()
    {
        // These overwrite any inspector values for land5Pos through land11Pos with where the scene
        // places each land, and those become the arrival targets for the later steps.
        land5Pos = land5.position;
        land6Pos = land6.position;
        land7Pos = land7.position;
        land8Pos = land8.position;
        land9Pos = land9.position;
        land10Pos = land10.position;
        land11Pos = land11.position;
        Vector3 land5Position = land5.position;
        // Each of these lands keeps its x and y but is parked at z = 45 until its step brings it
        // back.
        land5Position.z = 45f;
        land5.position = land5Position;
        Vector3 land6Position = land6.position;
        land6Position.z = 45f;
        land6.position = land6Position;
        Vector3 land7Position = land7.position;
        land7Position.z = 45f;
        land7.position = land7Position;
        Vector3 land8Position = land8.position;
        land8Position.z = 45f;
        land8.position = land8Position;
        Vector3 land9Position = land9.position;
        land9Position.z = 45f;
        land9.position = land9Position;
        Vector3 land10Position = land10.position;
        land10Position.z = 45f;
        land10.position = land10Position;
        Vector3 land11Position = land11.position;
        land11Position.z = 45f;
        land11.position = land11Position;
        // wall2's resting place is recorded before the wall is lifted 2 units; Step4 lowers it
        // back to this spot.
        wall2Pos = wall2.position;
        Vector3 wall2Position = wall2.position;
        wall2Position.y += 2f;
        wall2.position = wall2Position;
    }

    public virtual void Start()
    {
        // land3 moves between its start and 3 units toward negative z, and land4 between its start
        // and 3 units toward positive z.
        land3Pos1 = land3.position;
        land3Pos2 = land3.position - new Vector3(0f, 0f, 3f);
        land4Pos1 = land4.position;
        land4Pos2 = land4.position + new Vector3(0f, 0f, 3f);
        // Font size is 4% of screen height, truncated to an int.
        int fontSize = (int)(Screen.height * 0.04f);
        skin.button.fontSize = fontSize;
        skin.label.fontSize = fontSize;
        skin.box.fontSize = fontSize;
    }

    public virtual void Update()
    {
        if (step == 1)
        {
            Step1();
        }
        else if (step == 2)
        {
            Step2();
        }
        else if (step == 3)
        {
            Step3();
        }
        else if (step == 4)
        {
            Step4();
        }
        else if (step == 5)
        {
            Step5();
        }
        else if (step == 6)
        {
            Step6();
        }
        else if (step == 7)
        {
            Step7();
        }
        else if (step == 8)
        {
            Step8();
        }
        else if (step == 9)
        {
            Step9();
        }
        else if (step == 10)
        {
            Step10();
        }
        // CheckPlayer runs only after step 5. Once it sends step back to 3, it stops running until
        // the chain reaches step 6 again.
        if (step > 5)
        {
            CheckPlayer();
        }
        // This motion runs after the step logic on every frame, including step 0 while the intro
        // panel is up.
        Vector3 land3Target = land3Pos1;
        Vector3 land4Target = land4Pos1;
        if (toPos2)
        {
            land3Target = land3Pos2;
            land4Target = land4Pos2;
        }
        Vector3 land3Previous = land3.position;
        Vector3 land4Previous = land4.position;
        // Slerp at a factor of deltaTime moves each land a small fraction of the remaining way per
        // frame, so it slows near the target.
        land3.position = Vector3.Slerp(land3.position, land3Target, 1 * Time.deltaTime);
        land4.position = Vector3.Slerp(land4.position, land4Target, 1 * Time.deltaTime);
        // A grounded player inside one of the two z bands is shifted by that land's movement this
        // frame. The bands do not overlap, so at most one applies.
        if (playerScript.isGrounded)
        {
            if (player.position.z > 18.23797f && player.position.z < 24.75002f)
            {
                player.position += land3.position - land3Previous;
            }
            else if (player.position.z > 25.35379f && player.position.z < 31.9521f)
            {
                player.position += land4.position - land4Previous;
            }
        }
        // Only land3 is tested. land4 covers the same 3-unit span at the same rate, and both
        // targets flip together through the shared flag.
        if (Vector3.Distance(land3.position, land3Target) < 0.01f)
        {
            toPos2 = !toPos2;
        }
    }

    /// <summary>
    /// When the player is grounded below land5's height, sends step back to 3 even if no ball is
    /// waiting. If a yellow ball is current, it is hit with its own health and a gravity-free ball
    /// is spawned at yellow10Pos and stored in yellow10. Step3 waits for that ball to be gone.
    /// </summary>
    public virtual void CheckPlayer()
    {
        if (player.position.y < land5.position.y && playerScript.isGrounded)
        {
            step = 3;
            if (nextYellow != null)
            {
                nextYellow.IsHit(nextYellow.health);
                Transform newYellow = (Transform)UnityEngine.Object.Instantiate(yellowPrefab, yellow10Pos, Quaternion.identity);
                yellow10 = (BallUpdate)newYellow.GetComponent("BallUpdate");
                yellow10.applyGravity = false;
            }
        }
    }

    /// <summary>
    /// Spawns a yellow ball 2 units above landPos and sets step to _step, but only when no ball is
    /// current. Callers reach this on every frame their land is within 0.02, so the guard keeps one
    /// ball per step, and the step change stops further calls.
    /// </summary>
    public virtual void CreateNextYellow(int _step, Vector3 landPos)
    {
        if (!(nextYellow != null))
        {
            Transform newYellow = (Transform)UnityEngine.Object.Instantiate(yellowPrefab, landPos + new Vector3(0f, 2f, 0f), Quaternion.identity);
            nextYellow = (BallUpdate)newYellow.GetComponent("BallUpdate");
            step = _step;
        }
    }

    /// <summary>
    /// Once the step-10 ball is gone, brings land11 in and slides land9 out; spawning on land11
    /// moves to step 11.
    /// </summary>
    public virtual void Step10()
    {
        if (nextYellow == null)
        {
            land11.position = Vector3.Lerp(land11.position, land11Pos, 3 * Time.deltaTime);
            land9.position = Vector3.Lerp(land9.position, new Vector3(land9.position.x, land9.position.y, 45f), 6 * Time.deltaTime);
            // Lerp never lands exactly, so arrival is a distance under 0.02.
            if (Vector3.Distance(land11.position, land11Pos) < 0.02f)
            {
                CreateNextYellow(11, land11.position);
            }
        }
    }

    public virtual void Step9()
    {
        if (nextYellow == null)
        {
            land10.position = Vector3.Lerp(land10.position, land10Pos, 3 * Time.deltaTime);
            land8.position = Vector3.Lerp(land8.position, new Vector3(land8.position.x, land8.position.y, 45f), 6 * Time.deltaTime);
            if (Vector3.Distance(land10.position, land10Pos) < 0.02f)
            {
                CreateNextYellow(10, land10.position);
            }
        }
    }

    public virtual void Step8()
    {
        if (nextYellow == null)
        {
            land9.position = Vector3.Lerp(land9.position, land9Pos, 3 * Time.deltaTime);
            land7.position = Vector3.Lerp(land7.position, new Vector3(land7.position.x, land7.position.y, 45f), 6 * Time.deltaTime);
            if (Vector3.Distance(land9.position, land9Pos) < 0.02f)
            {
                CreateNextYellow(9, land9.position);
            }
        }
    }

    public virtual void Step7()
    {
        if (nextYellow == null)
        {
            land8.position = Vector3.Lerp(land8.position, land8Pos, 3 * Time.deltaTime);
            land6.position = Vector3.Lerp(land6.position, new Vector3(land6.position.x, land6.position.y, 45f), 6 * Time.deltaTime);
            if (Vector3.Distance(land8.position, land8Pos) < 0.02f)
            {
                CreateNextYellow(8, land8.position);
            }
        }
    }

    /// <summary>
    /// Steps 6 to 9 share one pattern: once the current ball is gone, land N+1 eases to its
    /// recorded spot at factor 3 and land N-1 slides to z = 45 at the faster factor 6. Here land7
    /// comes in and land5 goes out.
    /// </summary>
    public virtual void Step6()
    {
        if (nextYellow == null)
        {
            land7.position = Vector3.Lerp(land7.position, land7Pos, 3 * Time.deltaTime);
            land5.position = Vector3.Lerp(land5.position, new Vector3(land5.position.x, land5.position.y, 45f), 6 * Time.deltaTime);
            if (Vector3.Distance(land7.position, land7Pos) < 0.02f)
            {
                CreateNextYellow(7, land7.position);
            }
        }
    }

    /// <summary>
    /// Brings land6 in once the step-5 ball is gone. No land is sent away at this step.
    /// </summary>
    public virtual void Step5()
    {
        if (nextYellow == null)
        {
            land6.position = Vector3.Lerp(land6.position, land6Pos, 3 * Time.deltaTime);
            if (Vector3.Distance(land6.position, land6Pos) < 0.02f)
            {
                CreateNextYellow(6, land6.position);
            }
        }
    }

    public virtual void Step4()
    {
        // wall2 drops back from its raised start while land5 slides in; a ball is spawned on land5
        // once it is within 0.02.
        wall2.position = Vector3.Lerp(wall2.position, wall2Pos, 3 * Time.deltaTime);
        land5.position = Vector3.Lerp(land5.position, land5Pos, 3 * Time.deltaTime);
        if (Vector3.Distance(land5.position, land5Pos) < 0.02f)
        {
            CreateNextYellow(5, land5.position);
        }
    }

    public virtual void Step3()
    {
        land2.position = Vector3.Lerp(land2.position, land2Pos, 3 * Time.deltaTime);
        // yellow10 is the ball CheckPlayer spawns after a fall. Once Unity reports it destroyed,
        // the cannons start and step 4 rebuilds the chain from land5.
        if (yellow10 == null)
        {
            step = 4;
            cannon1.startShooting = true;
            cannon2.startShooting = true;
        }
        // Every frame in step 3 pulls land5 through land11 toward z = 45, keeping their recorded x
        // and y, so any lands brought in before a fall are cleared.
        land11.position = Vector3.Lerp(land11.position, new Vector3(land11Pos.x, land11Pos.y, 45f), 6 * Time.deltaTime);
        land10.position = Vector3.Lerp(land10.position, new Vector3(land10Pos.x, land10Pos.y, 45f), 6 * Time.deltaTime);
        land9.position = Vector3.Lerp(land9.position, new Vector3(land9Pos.x, land9Pos.y, 45f), 6 * Time.deltaTime);
        land8.position = Vector3.Lerp(land8.position, new Vector3(land8Pos.x, land8Pos.y, 45f), 6 * Time.deltaTime);
        land7.position = Vector3.Lerp(land7.position, new Vector3(land7Pos.x, land7Pos.y, 45f), 6 * Time.deltaTime);
        land6.position = Vector3.Lerp(land6.position, new Vector3(land6Pos.x, land6Pos.y, 45f), 6 * Time.deltaTime);
        land5.position = Vector3.Lerp(land5.position, new Vector3(land5Pos.x, land5Pos.y, 45f), 6 * Time.deltaTime);
    }

    public virtual void Step2()
    {
        // Advances once both stingflies are destroyed.
        if (sting1 == null && sting2 == null)
        {
            step = 3;
        }
    }

    public virtual void Step1()
    {
        // wall1 moves only once both balls are gone, and step 2 begins when the player's z passes
        // wall1's current z.
        if (ball1 == null && ball2 == null)
        {
            wall1.position = Vector3.Lerp(wall1.position, wall1Pos, 3 * Time.deltaTime);
            if (player.position.z > wall1.position.z)
            {
                step = 2;
                bomb1.speed = 0.5f;
                bomb2.speed = 0.5f;
                spin1.isUpdating = true;
                sting1.isUpdating = true;
                sting2.isUpdating = true;
            }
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
        // The panel is the screen inset by 10 pixels. The start button is 1.5 by 2 times its label
        // size and sits 20 pixels above the bottom edge.
        int width = Screen.width - 10;
        int height = Screen.height - 10;
        float centerX = Screen.width / 2;
        float centerY = Screen.height / 2;
        int halfWidth = width / 2;
        int halfHeight = height / 2;
        GUI.BeginGroup(new Rect(centerX - halfWidth, centerY - halfHeight, width, height));
        GUI.Box(new Rect(0f, 30f, width, height), MyString.STRING23);
        Vector2 buttonSize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
        float buttonWidth = buttonSize.x * 1.5f;
        float buttonHeight = buttonSize.y * 2;
        if (GUI.Button(new Rect(halfWidth - buttonWidth / 2, height - buttonHeight - 20, buttonWidth, buttonHeight), MyString.STRING14))
        {
            // Setting step 1 hides this panel and lets the two balls begin falling.
            step = 1;
            mainCamera.start = true;
            ball1.applyGravity = true;
            ball2.applyGravity = true;
        }
        GUI.EndGroup();
    }
}
