/*
 * Runs the third level as numbered steps dispatched from Update, with cannon1 sweeping its pitch
 * back and forth through steps 0 to 4. Crossing z = -9.211386 sends the red and yellow balls
 * toward negative z. Destroying yellow1 and yellow2 starts the bombs, and destroying yellow3 to
 * yellow5 moves on. Walking past z = -2 lets wall3 return to where it started. Each wall eases
 * toward its target only while its own step is active.
 */
using UnityEngine;

[System.Serializable]
public class LevelThreeController : UnityEngine.MonoBehaviour {
    public Transform player;
    public MainCameraScript mainCamera;
    public GUISkin skin;
    public Transform cannon1Body;
    public float cannon1AngleMin;
    public float cannon1AngleMax;
    public float cannon1RotSpeed;
    public Transform wall1;
    public Vector3 wall1Pos;
    public Transform wall2;
    public Vector3 wall2Pos;
    public BallUpdate red1;
    public BallUpdate red2;
    public BallUpdate red3;
    public BallUpdate red4;
    public BallUpdate yellow1;
    public BallUpdate yellow2;
    public BombUpdate bomb1;
    public BombUpdate bomb2;
    public BombUpdate bomb3;
    public BombUpdate bomb4;
    public BombUpdate bomb5;
    public Transform yellow3;
    public Transform yellow4;
    public Transform yellow5;
    public Transform wall3;
    public Vector3 wall3Pos;
    public Font bigFont;
    /// <summary>
    /// Scene position of wall3, restored in step 5.
    /// </summary>
    private Vector3 wall3InitPos;
    private int step;
    private bool cannon1IncAngle;
    public LevelThreeController() {
        // The defaults give a 90-degree sweep, from -50 to 40, at 1 degree per second.
        this.cannon1AngleMin = -50;
        this.cannon1AngleMax = 40;
        this.cannon1RotSpeed = 1;
        this.cannon1IncAngle = true;
    }
    public void Start() {
        // Sets the starting orientation. RotateCannon1 then holds y at 0 and z at 180 and changes
        // only x.
        this.cannon1Body.localEulerAngles = new Vector3(0, 180, 0);
        this.wall3InitPos = this.wall3.position;
        int fontSize = (int)(Screen.height * 0.04f);
        this.skin.button.fontSize = fontSize;
        this.skin.label.fontSize = fontSize;
        this.skin.box.fontSize = fontSize;
    }
    /// <summary>
    /// The cannon already sweeps at step 0, behind the intro panel; step 5 stops the sweep.
    /// </summary>
    public void Update() {
        if (this.step == 0) this.RotateCannon1(); else if (this.step == 1) {
            this.RotateCannon1();
            this.UpdateStep1();
        } else if (this.step == 2) {
            this.UpdateStep2();
            this.RotateCannon1();
        } else if (this.step == 3) {
            this.RotateCannon1();
            this.UpdateStep3();
        } else if (this.step == 4) {
            this.RotateCannon1();
            this.UpdateStep4();
        } else if (this.step == 5) this.UpdateStep5();
    }
    /// <summary>
    /// Final step: wall3 eases back to its start and stays there.
    /// </summary>
    public void UpdateStep5() {
        this.wall3.position = Vector3.Lerp(this.wall3.position, this.wall3InitPos, 3 * Time.deltaTime);
    }
    /// <summary>
    /// Opens wall3 until the player passes z = -2. Step 5 then pulls it back, so wall3 may never
    /// reach wall3Pos if the player is quick.
    /// </summary>
    public void UpdateStep4() {
        this.wall3.position = Vector3.Lerp(this.wall3.position, this.wall3Pos, 3 * Time.deltaTime);
        if (!(this.player.position.z <= -2)) {
            this.step = 5;
        }
    }
    public void UpdateStep3() {
        // wall2 moves only during this step, so it stops wherever it is when the last of yellow3,
        // yellow4 and yellow5 is destroyed.
        this.wall2.position = Vector3.Lerp(this.wall2.position, this.wall2Pos, 3 * Time.deltaTime);
        if (this.yellow3 == null) {
            if (this.yellow4 == null) {
                if (this.yellow5 == null) {
                    this.step = 4;
                }
            }
        }
    }
    public void UpdateStep2() {
        // wall1 likewise moves only while step 2 lasts.
        this.wall1.position = Vector3.Lerp(this.wall1.position, this.wall1Pos, 3 * Time.deltaTime);
        if (this.yellow1 == null) {
            if (this.yellow2 == null) {
                this.step = 3;
                this.bomb1.speed = 0.3f;
                this.bomb2.speed = 0.3f;
                this.bomb3.speed = 0.3f;
                this.bomb4.speed = 0.3f;
                this.bomb5.speed = 0.3f;
            }
        }
    }
    public void UpdateStep1() {
        if (!(this.player.position.z <= -9.211386f)) {
            this.step = 2;
            // Each ball gets its own random z speed between -0.3 and -0.8, so all move toward
            // negative z at differing rates.
            this.red1.currentSpeed.z = Random.Range(-0.3f, -0.8f);
            this.red2.currentSpeed.z = Random.Range(-0.3f, -0.8f);
            this.red3.currentSpeed.z = Random.Range(-0.3f, -0.8f);
            this.red4.currentSpeed.z = Random.Range(-0.3f, -0.8f);
            this.yellow1.currentSpeed.z = Random.Range(-0.3f, -0.8f);
            this.yellow2.currentSpeed.z = Random.Range(-0.3f, -0.8f);
        }
    }
    /// <summary>
    /// Sweeps pitch at cannon1RotSpeed degrees per second between cannon1AngleMin and
    /// cannon1AngleMax, reversing at each limit. Does nothing once cannon1Body is destroyed.
    /// </summary>
    public void RotateCannon1() {
        if (this.cannon1Body != null) {
            float angle;
            Vector3 angles = this.cannon1Body.localEulerAngles;
            angles.y = 0;
            this.cannon1Body.localEulerAngles = angles;
            angles = this.cannon1Body.localEulerAngles;
            angles.z = 180;
            this.cannon1Body.localEulerAngles = angles;
            if (this.cannon1IncAngle) {
                angles = this.cannon1Body.localEulerAngles;
                angles.x += this.cannon1RotSpeed * Time.deltaTime;
                this.cannon1Body.localEulerAngles = angles;
                // The reported x is 0 to 360, so values above 270 are shifted down by 360 to
                // compare against the negative minimum: 350 becomes -10, while 30 stays 30.
                angle = this.cannon1Body.localEulerAngles.x;
                if (!(angle <= 270)) {
                    angle -= 360;
                }
                if (!(angle <= this.cannon1AngleMax)) {
                    this.cannon1IncAngle = false;
                }
            } else {
                angles = this.cannon1Body.localEulerAngles;
                angles.x -= this.cannon1RotSpeed * Time.deltaTime;
                this.cannon1Body.localEulerAngles = angles;
                angle = this.cannon1Body.localEulerAngles.x;
                if (!(angle <= 270)) {
                    angle -= 360;
                }
                if (!(angle >= this.cannon1AngleMin)) {
                    this.cannon1IncAngle = true;
                }
            }
        }
    }
    public void OnGUI() {
        if (this.step == 0) this.BuildInfo();
    }
    public void BuildInfo() {
        GUI.skin = this.skin;
        int width = Screen.width - 10;
        int height = Screen.height - 10;
        float centerX = Screen.width / 2;
        float centerY = Screen.height / 2;
        int halfWidth = width / 2;
        int halfHeight = height / 2;
        GUI.BeginGroup(new Rect(centerX - halfWidth, centerY - halfHeight, width, height));
        GUI.Box(new Rect(0, 30, width, height), MyString.STRING23);
        Vector2 buttonSize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
        float buttonWidth = buttonSize.x * 1.5f;
        float buttonHeight = buttonSize.y * 2;
        if (GUI.Button(new Rect(halfWidth - (buttonWidth / 2), height - buttonHeight - 20, buttonWidth, buttonHeight), MyString.STRING14)) {
            this.step = 1;
            this.mainCamera.start = true;
        }
        GUI.EndGroup();
    }
}
