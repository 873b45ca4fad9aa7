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
        int num = (int)((float)Screen.height * 0.04f);
        skin.button.fontSize = num;
        skin.label.fontSize = num;
        skin.box.fontSize = num;
    }

    public virtual void Update()
    {
        int num = step;
        if (num == 1)
        {
            Step1();
        }
        else if (num == 2)
        {
            Step2();
        }
        else if (num == 3)
        {
            Step3();
        }
        else if (num == 4)
        {
            Step4();
        }
        else if (num == 5)
        {
            Step5();
        }
    }

    public virtual void Step5()
    {
        wall2.position = Vector3.Lerp(wall2.position, wall2Pos, 2 * Time.deltaTime);
    }

    public virtual void Step4()
    {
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
        int num = Screen.width - 10;
        int num2 = Screen.height - 10;
        float num3 = Screen.width / 2;
        float num4 = Screen.height / 2;
        int num5 = num / 2;
        int num6 = num2 / 2;
        GUI.BeginGroup(new Rect(num3 - (float)num5, num4 - (float)num6, num, num2));
        GUI.Box(new Rect(0f, 30f, num, num2), MyString.STRING29);
        Vector2 vector = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
        float num7 = vector.x * 1.5f;
        float num8 = vector.y * 2;
        if (GUI.Button(new Rect((float)num5 - num7 / 2, num2 - num8 - 20, num7, num8), MyString.STRING14))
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
