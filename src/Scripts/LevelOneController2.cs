using System;
using UnityEngine;

[Serializable]
public class LevelOneController2 : MonoBehaviour
{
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
        land1InitPos = land1.position;
        land2InitPos = land2.position;
        land3InitPos = land3.position;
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
        else if (num == 6)
        {
            Step6();
        }
    }

    public virtual void Step6()
    {
        Vector3 vector = land4.position;
        land4.position = Vector3.Lerp(land4.position, land4Pos, 2 * Time.deltaTime);
        Transform obj = portal;
        obj.position = obj.position + (land4.position - vector);
        moveLands();
    }

    public virtual void moveLands()
    {
        Vector3 vector = land2Pos;
        if (!land2ToPos)
        {
            vector = land2InitPos;
        }
        Vector3 vector2 = land3Pos;
        if (!land3ToPos)
        {
            vector2 = land3InitPos;
        }
        Vector3 position = land2.position;
        Vector3 position2 = land3.position;
        land2.position = Vector3.Lerp(land2.position, vector, 1 * Time.deltaTime);
        land3.position = Vector3.Lerp(land3.position, vector2, 1 * Time.deltaTime);
        if (player.position.z > 15.30318f && player.position.z < 18.73744f)
        {
            if (playerScript.isGrounded)
            {
                Transform obj = player;
                obj.position = obj.position + (land2.position - position);
            }
        }
        else if (player.position.z > 19.22559f && player.position.z < 22.76489f && playerScript.isGrounded)
        {
            Transform obj2 = player;
            obj2.position = obj2.position + (land3.position - position2);
        }
        if (Vector3.Distance(land2.position, vector) < 0.01f)
        {
            land2ToPos = !land2ToPos;
        }
        if (Vector3.Distance(land3.position, vector2) < 0.01f)
        {
            land3ToPos = !land3ToPos;
        }
    }

    public virtual void Step5()
    {
        wall1.position = Vector3.Lerp(wall1.position, wall1InitPos, 3 * Time.deltaTime);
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
        Vector3 vector = land1.position;
        land1.position = Vector3.Lerp(land1.position, land1InitPos, 2 * Time.deltaTime);
        if (!playerScript.isGrounded)
        {
            return;
        }
        if (player.position.z > 7.044536f)
        {
            step = 3;
            return;
        }
        if (player.position.z > -1.352691f && player.position.z < 6.52f)
        {
            Transform obj = player;
            obj.position = obj.position + (land1.position - vector);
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
        int num = Screen.width - 10;
        int num2 = Screen.height - 10;
        float num3 = Screen.width / 2;
        float num4 = Screen.height / 2;
        int num5 = num / 2;
        int num6 = num2 / 2;
        GUI.BeginGroup(new Rect(num3 - (float)num5, num4 - (float)num6, num, num2));
        GUI.Box(new Rect(0f, 30f, num, num2), MyString.STRING28);
        Vector2 vector = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
        float num7 = vector.x * 1.5f;
        float num8 = vector.y * 2;
        if (GUI.Button(new Rect((float)num5 - num7 / 2, num2 - num8 - 20, num7, num8), MyString.STRING14))
        {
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
