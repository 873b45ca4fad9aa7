/*
 * Runs a level as a five-step sequence advanced by Update. At step 0, the intro panel shows until
 * its button starts the camera and the first enemies. Most steps wait for a group of enemies to
 * become null, which Unity reports once they are destroyed, then enable the next group. Step 2
 * eases wall1 and waits for the grounded player to cross a z threshold. Step 5 only eases wall2
 * toward wall2Pos and has no further step.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelTwoController2 : MonoBehaviour
{
    public int step;

    public MainCameraScript mainCamera;

    public Transform player;

    public PlayerShootControl playerScript;

    public Cannon2Update spin1;

    public Cannon2Update spin2;

    public BaloonUpdate baloon1;

    public GUISkin skin;

    public Transform wall1;

    public Vector3 wall1Pos;

    private Vector3 wall1InitPos;

    public Cannon2Update spin3;

    public DragonflyUpdate dragon1;

    public StingflyUpdate sting1;

    public StingflyUpdate sting2;

    public CannonUpdate cannon1;

    public Transform wall2;

    public Vector3 wall2Pos;

    public Font bigFont;

    public virtual void Awake()
    {
        wall1InitPos = wall1.position;
        // Font size is 4% of screen height, so a 1080-pixel screen gives 43.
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
    }

    public virtual void Step5()
    {
        // wall2 eases toward wall2Pos at a factor of twice deltaTime, slowing as it nears. No step
        // follows this one.
        wall2.position = Vector3.Lerp(wall2.position, wall2Pos, 2 * Time.deltaTime);
    }

    public virtual void Step4()
    {
        // cannon1 must also be gone, not only the two stingflies.
        if (sting1 == null && sting2 == null && cannon1 == null)
        {
            step = 5;
        }
    }

    public virtual void Step3()
    {
        if (spin3 == null && dragon1 == null)
        {
            step = 4;
            sting1.isUpdating = true;
            sting2.isUpdating = true;
            cannon1.startShooting = true;
        }
    }

    public virtual void Step2()
    {
        // wall1 eases only while this step is active; once the player crosses the threshold, no
        // later step moves it.
        wall1.position = Vector3.Lerp(wall1.position, wall1Pos, 2 * Time.deltaTime);
        if (player.position.z > -1.17401f && playerScript.isGrounded)
        {
            step = 3;
            spin3.isUpdating = true;
            dragon1.isMoving = true;
        }
    }

    public virtual void Step1()
    {
        // This step only checks for destruction, since the intro button already started the
        // spinners and the balloon.
        if (spin1 == null && spin2 == null && baloon1 == null)
        {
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
        float centerX = Screen.width / 2;
        float centerY = Screen.height / 2;
        int halfWidth = width / 2;
        int halfHeight = height / 2;
        GUI.BeginGroup(new Rect(centerX - halfWidth, centerY - halfHeight, width, height));
        GUI.Box(new Rect(0f, 30f, width, height), MyString.STRING29);
        Vector2 buttonSize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
        float buttonWidth = buttonSize.x * 1.5f;
        float buttonHeight = buttonSize.y * 2;
        // The layout matches the other controllers. Pressing the button sets step 1, which also
        // stops this panel from drawing.
        if (GUI.Button(new Rect(halfWidth - buttonWidth / 2, height - buttonHeight - 20, buttonWidth, buttonHeight), MyString.STRING14))
        {
            mainCamera.start = true;
            step = 1;
            spin1.isUpdating = true;
            spin2.isUpdating = true;
            baloon1.isMoving = true;
        }
        GUI.EndGroup();
    }
}
