/*
 * Runs a level as a numbered sequence. At step 0, OnGUI shows an intro panel, and its button
 * starts the camera and the first enemies and sets step 1. Update then calls one StepN per frame.
 * Each step eases scenery toward a target and advances step when the grounded player crosses a z
 * threshold or when a group of enemy references becomes null. Moving ground carries a grounded
 * player by adding that ground's movement for the frame to the player's position. Steps 5 and 6
 * share moveLands, which keeps land2 and land3 shuttling between two points.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelOneController2 : MonoBehaviour
{
    /// <summary>
    /// Current phase. At 0 the intro panel is showing, and values above 6 leave Update with nothing
    /// to run.
    /// </summary>
    public int step;

    public MainCameraScript mainCamera;

    public Transform player;

    public PlayerShootControl playerScript;

    public BombUpdate bomb1;

    public BombUpdate bomb2;

    public BombUpdate bomb3;

    public Cannon2Update spin1;

    public Cannon2Update spin2;

    public GUISkin skin;

    public Transform land1;

    public Vector3 land1Pos;

    public Vector3 land1InitPos;

    public StingflyUpdate sting1;

    public StingflyUpdate sting2;

    public StingflyUpdate sting3;

    public Transform wall1;

    private Vector3 wall1InitPos;

    public Vector3 wall1Pos;

    public Transform land2;

    public Vector3 land2Pos;

    private Vector3 land2InitPos;

    public Transform land3;

    public Vector3 land3Pos;

    private Vector3 land3InitPos;

    public bool land2ToPos = true;

    public bool land3ToPos = true;

    public BaloonUpdate baloon1;

    public CannonUpdate cannon1;

    public Transform land4;

    public Vector3 land4Pos;

    public Transform portal;

    public Font bigFont;

    public virtual void Awake()
    {
        // Start positions are captured here so later steps can ease land1, land2, land3 and wall1
        // back to where the scene placed them.
        land1InitPos = land1.position;
        land2InitPos = land2.position;
        land3InitPos = land3.position;
        wall1InitPos = wall1.position;
        // Font size is 4% of screen height, truncated: a 1080-pixel screen gives (int)43.2 = 43.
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
    }

    public virtual void Step6()
    {
        // The portal moves by the same delta as land4, so it keeps its offset from land4 while
        // land4 eases in.
        Vector3 land4Previous = land4.position;
        land4.position = Vector3.Lerp(land4.position, land4Pos, 2 * Time.deltaTime);
        portal.position += land4.position - land4Previous;
        moveLands();
    }

    /// <summary>
    /// Lerp at a factor of deltaTime covers about 1/60 of the remaining gap per frame at 60 fps.
    /// Each target flips once the land is within 0.01 of it, so land2 and land3 each shuttle
    /// independently between their stored position and their start.
    /// </summary>
    public virtual void moveLands()
    {
        Vector3 land2Target = land2Pos;
        if (!land2ToPos)
        {
            land2Target = land2InitPos;
        }
        Vector3 land3Target = land3Pos;
        if (!land3ToPos)
        {
            land3Target = land3InitPos;
        }
        // Positions before the move are kept so the grounded player can be shifted by exactly this
        // frame's movement.
        Vector3 land2Previous = land2.position;
        Vector3 land3Previous = land3.position;
        land2.position = Vector3.Lerp(land2.position, land2Target, 1 * Time.deltaTime);
        land3.position = Vector3.Lerp(land3.position, land3Target, 1 * Time.deltaTime);
        // Only one band applies per frame. A grounded player in the first z range rides land2, one
        // in the second rides land3, and a player anywhere else is not moved.
        if (player.position.z > 15.30318f && player.position.z < 18.73744f)
        {
            if (playerScript.isGrounded)
            {
                player.position += land2.position - land2Previous;
            }
        }
        else if (player.position.z > 19.22559f && player.position.z < 22.76489f && playerScript.isGrounded)
        {
            player.position += land3.position - land3Previous;
        }
        // Lerp only approaches its target, so a distance threshold is needed to detect arrival and
        // reverse direction.
        if (Vector3.Distance(land2.position, land2Target) < 0.01f)
        {
            land2ToPos = !land2ToPos;
        }
        if (Vector3.Distance(land3.position, land3Target) < 0.01f)
        {
            land3ToPos = !land3ToPos;
        }
    }

    public virtual void Step5()
    {
        wall1.position = Vector3.Lerp(wall1.position, wall1InitPos, 3 * Time.deltaTime);
        // Unity's == null is true once these objects are destroyed, so step 6 begins after both
        // are gone.
        if (baloon1 == null && cannon1 == null)
        {
            step = 6;
        }
        moveLands();
    }

    public virtual void Step4()
    {
        wall1.position = Vector3.Lerp(wall1.position, wall1Pos, 3 * Time.deltaTime);
        if (player.position.z > 15.30318f && playerScript.isGrounded)
        {
            step = 5;
            baloon1.isMoving = true;
        }
    }

    public virtual void Step3()
    {
        land1.position = Vector3.Lerp(land1.position, land1Pos, 3 * Time.deltaTime);
        if (sting1 == null && sting2 == null && sting3 == null)
        {
            step = 4;
        }
    }

    public virtual void Step2()
    {
        // The previous position is taken before the grounded and z checks, so land1 keeps easing
        // back even while the player is airborne.
        Vector3 land1Previous = land1.position;
        land1.position = Vector3.Lerp(land1.position, land1InitPos, 2 * Time.deltaTime);
        if (!playerScript.isGrounded)
        {
            return;
        }
        // Past this z the step advances and the frame returns early, so the player is not carried
        // on that frame.
        if (player.position.z > 7.044536f)
        {
            step = 3;
            return;
        }
        if (player.position.z > -1.352691f && player.position.z < 6.52f)
        {
            player.position += land1.position - land1Previous;
        }
    }

    public virtual void Step1()
    {
        if (spin1 == null && spin2 == null)
        {
            land1.position = Vector3.Lerp(land1.position, land1Pos, 3 * Time.deltaTime);
            if (player.position.z > -1.352691f && playerScript.isGrounded)
            {
                step = 2;
                sting1.isUpdating = true;
                sting2.isUpdating = true;
                sting3.isUpdating = true;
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
        // The panel is the screen inset by 10 pixels and centered. On a 1000-pixel-wide screen,
        // width is 990, centerX is 500 and halfWidth is 495, so the group starts at x = 5.
        int width = Screen.width - 10;
        int height = Screen.height - 10;
        float centerX = Screen.width / 2;
        float centerY = Screen.height / 2;
        int halfWidth = width / 2;
        int halfHeight = height / 2;
        GUI.BeginGroup(new Rect(centerX - halfWidth, centerY - halfHeight, width, height));
        GUI.Box(new Rect(0f, 30f, width, height), MyString.STRING28);
        Vector2 buttonSize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
        // The start button is 1.5 times as wide and twice as tall as its label needs, centered
        // horizontally and 20 pixels above the panel's bottom edge.
        float buttonWidth = buttonSize.x * 1.5f;
        float buttonHeight = buttonSize.y * 2;
        if (GUI.Button(new Rect(halfWidth - buttonWidth / 2, height - buttonHeight - 20, buttonWidth, buttonHeight), MyString.STRING14))
        {
            // Leaving step 0 also stops OnGUI from drawing this panel on later frames.
            mainCamera.start = true;
            step = 1;
            spin1.isUpdating = true;
            spin2.isUpdating = true;
            bomb1.isGrounded = false;
            bomb2.isGrounded = false;
            bomb1.speed = 0.5f;
            bomb2.speed = 0.5f;
            bomb3.speed = 0.5f;
        }
        GUI.EndGroup();
    }
}
