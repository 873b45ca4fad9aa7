/*
 * Runs the fourth level as a numbered step machine. Update dispatches on step each frame; OnGUI
 * shows an intro panel only at step 0, and its button starts the camera and moves to step 1. Steps
 * 1 to 4 loop around a door (wall1) that opens and closes through the shared closeDoor flag.
 * Destroying ball1 opens the door, and once it has closed again a new ball is spawned, on one side
 * or the other depending on the player's z. Destroying cannon1 leads to step 5: cannon2 sweeps,
 * the yellow balls start moving, and land1 slides in once all six are gone. Whatever the step,
 * land2 shuttles back and forth and carries a grounded player standing in its z band.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LevelFourController : UnityEngine.MonoBehaviour {
    public Transform ballPrefab;
    public Transform ball1;
    public Vector3 ball1Pos1;
    public Vector3 ball1Pos2;
    public BombUpdate bomb1;
    public BombUpdate bomb2;
    public BombUpdate bomb3;
    public BombUpdate bomb4;
    public Transform player;
    public MainCameraScript mainCamera;
    public Transform wall1;
    public Vector3 wall1Pos1;
    public Vector3 wall1Pos2;
    public CannonUpdate cannon1;
    public CannonUpdate cannon2;
    public Transform cannon2Body;
    public float cannon2AngleMin;
    public float cannon2AngleMax;
    public float cannon2RotSpeed;
    public Transform wall2;
    public Vector3 wall2Pos;
    public BallUpdate yellow1;
    public BallUpdate yellow2;
    public BallUpdate yellow3;
    public BallUpdate yellow4;
    public BallUpdate yellow5;
    public BallUpdate yellow6;
    public Transform land1;
    public Vector3 land1Pos;
    public Transform land2;
    public Vector3 land2Pos;
    public float land2Speed;
    /// <summary>
    /// Looked up once in Start and read every frame by MoveLand2 for isGrounded, so player must
    /// carry a PlayerShootControl.
    /// </summary>
    private PlayerShootControl playerScript;
    /// <summary>
    /// Captured in Start so that land2 can shuttle between its scene position and land2Pos.
    /// </summary>
    private Vector3 land2InitPos;
    private bool land2DirectionFlag;
    private bool land2Up;
    /// <summary>
    /// While true, Update pulls wall1 toward wall1Pos1 and runs the current step's close check.
    /// While false, Update pulls wall1 toward wall1Pos2. It starts true.
    /// </summary>
    private bool closeDoor;
    private int nextStep;
    /// <summary>
    /// Current stage. 0, the default, shows the intro panel. 4 has no per-step update and only
    /// waits on the door. 5 is final.
    /// </summary>
    private int step;
    private bool cannon2IncAngle;
    /// <summary>
    /// Set once all six yellow balls are gone; from then on land1 keeps easing toward land1Pos
    /// every frame.
    /// </summary>
    private bool moveLand;
    public GUISkin skin;
    public Font bigFont;
    /// <summary>
    /// Defaults for the fields; Unity replaces the public ones with values saved on the component.
    /// </summary>
    public LevelFourController() {
        this.cannon2AngleMin = 282.6986f;
        this.cannon2AngleMax = 315.7861f;
        this.cannon2RotSpeed = 1;
        this.land2Speed = 0.8f;
        this.land2DirectionFlag = true;
        this.land2Up = true;
        this.closeDoor = true;
        this.nextStep = -1;
        this.cannon2IncAngle = true;
    }
    public void Start() {
        this.land2InitPos = this.land2.position;
        this.moveLand = false;
        this.playerScript = (PlayerShootControl)this.player.GetComponent(typeof(PlayerShootControl));
        // Font size scales with screen height: at 720 pixels, 720 * 0.04 = 28.8, truncated to 28.
        int fontSize = (int)(Screen.height * 0.04f);
        this.skin.button.fontSize = fontSize;
        this.skin.label.fontSize = fontSize;
        this.skin.box.fontSize = fontSize;
    }
    /// <summary>
    /// Unity's == reports a destroyed object as null, so this fires once ball1 has been destroyed.
    /// The door then opens and cannon1 starts firing.
    /// </summary>
    public void UpdateStep1() {
        if (this.ball1 == null) {
            this.step = 2;
            this.cannon1.startShooting = true;
            this.closeDoor = false;
        }
    }
    /// <summary>
    /// Once the player is past z = -13.16 the door starts closing, and Update calls CloseDoor2 each
    /// frame until it has closed.
    /// </summary>
    public void UpdateStep2() {
        if (!(this.player.position.z <= -13.16f)) {
            this.closeDoor = true;
        }
    }
    /// <summary>
    /// Destroying cannon1 ends the door loop. Otherwise, destroying ball1 opens the door, moves to
    /// step 4 and schedules the door to close after 3 seconds, at which point CloseDoor4 takes
    /// over.
    /// </summary>
    public void UpdateStep3() {
        if (this.cannon1 == null) {
            this.GoToStep5();
        } else if (this.ball1 == null) {
            this.closeDoor = false;
            this.step = 4;
            this.StartCoroutine(DelayCloseDoor(3));
        }
    }
    /// <summary>
    /// Starts the yellow balls in pairs moving in opposite z directions, with 1.5 seconds between
    /// pairs.
    /// </summary>
    public IEnumerator MovingYellowBalls() {
        this.yellow1.currentSpeed.z = 0.5f;
        this.yellow4.currentSpeed.z = -0.5f;
        yield return new WaitForSeconds(1.5f);
        this.yellow2.currentSpeed.z = 0.6f;
        this.yellow5.currentSpeed.z = -0.6f;
        yield return new WaitForSeconds(1.5f);
        this.yellow3.currentSpeed.z = 0.5f;
        this.yellow6.currentSpeed.z = -0.5f;
    }
    /// <summary>
    /// Reached from step 3 or step 4. Setting step to 5 means neither caller runs again.
    /// </summary>
    public void GoToStep5() {
        this.cannon2.startShooting = true;
        this.StartCoroutine(MovingYellowBalls());
        this.step = 5;
    }
    public void UpdateStep5() {
        // Each frame wall2 covers a fraction 3 * deltaTime of its remaining distance, so it eases
        // in and never quite arrives; at 60 fps that is 5% per frame.
        this.wall2.position = Vector3.Lerp(this.wall2.position, this.wall2Pos, 3 * Time.deltaTime);
        // Once cannon2 is destroyed it reads as null, and the sweep stops.
        if (this.cannon2 != null) {
            // Pins y to 0 and z to 180 every frame so that only the pitch (x) changes.
            Vector3 angles = this.cannon2Body.localEulerAngles;
            angles.y = 0;
            this.cannon2Body.localEulerAngles = angles;
            angles = this.cannon2Body.localEulerAngles;
            angles.z = 180;
            this.cannon2Body.localEulerAngles = angles;
            // Sweeps x between cannon2AngleMin and cannon2AngleMax at cannon2RotSpeed degrees per
            // second, reversing when the reported 0–360 value leaves the range. With the defaults
            // that is about 33 degrees each way, or roughly 33 seconds per pass.
            if (this.cannon2IncAngle) {
                angles = this.cannon2Body.localEulerAngles;
                angles.x += this.cannon2RotSpeed * Time.deltaTime;
                this.cannon2Body.localEulerAngles = angles;
                Debug.Log("max: " + this.cannon2AngleMax + ", cur: " + this.cannon2Body.localEulerAngles.x);
                if (!(this.cannon2Body.localEulerAngles.x <= this.cannon2AngleMax)) {
                    this.cannon2IncAngle = false;
                }
            } else {
                angles = this.cannon2Body.localEulerAngles;
                angles.x -= this.cannon2RotSpeed * Time.deltaTime;
                this.cannon2Body.localEulerAngles = angles;
                Debug.Log("min: " + this.cannon2AngleMin + ", cur: " + this.cannon2Body.localEulerAngles.x);
                if (!(this.cannon2Body.localEulerAngles.x >= this.cannon2AngleMin)) {
                    this.cannon2IncAngle = true;
                }
            }
        }
        // land1 only starts moving after every yellow ball has been destroyed; the nested checks
        // need all six to read as null in the same frame.
        if (this.moveLand) {
            this.land1.position = Vector3.Lerp(this.land1.position, this.land1Pos, 2 * Time.deltaTime);
        } else if (this.yellow1 == null) {
            if (this.yellow2 == null) {
                if (this.yellow3 == null) {
                    if (this.yellow4 == null) {
                        if (this.yellow5 == null) {
                            if (this.yellow6 == null) {
                                this.moveLand = true;
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Keeps the door open for delay seconds before letting it close again; started from
    /// UpdateStep3.
    /// </summary>
    public IEnumerator DelayCloseDoor(int delay) {
        Debug.Log("Delay Close Door");
        yield return new WaitForSeconds(delay);
        Debug.Log("Close Door is true");
        this.closeDoor = true;
    }
    /// <summary>
    /// Runs every frame in step 2 while the door closes. Once wall1 is within 0.01 of wall1Pos1, it
    /// spawns a ball without gravity at ball1Pos2, moves to step 3 and sets bombs 1 to 4 moving at
    /// 0.3.
    /// </summary>
    public void CloseDoor2() {
        if (!(Vector3.Distance(this.wall1.position, this.wall1Pos1) >= 0.01f)) {
            this.ball1 = (Transform)Object.Instantiate(this.ballPrefab, this.ball1Pos2, Quaternion.identity);
            BallUpdate ballScript = (BallUpdate)this.ball1.GetComponent("BallUpdate");
            ballScript.applyGravity = false;
            this.step = 3;
            this.bomb1.speed = 0.3f;
            this.bomb2.speed = 0.3f;
            this.bomb3.speed = 0.3f;
            this.bomb4.speed = 0.3f;
        }
    }
    /// <summary>
    /// Runs every frame in step 4 once the delayed close has begun; a destroyed cannon1 sends the
    /// level to step 5.
    /// </summary>
    public void CloseDoor4() {
        if (this.cannon1 == null) {
            this.GoToStep5();
        }
        if (!(Vector3.Distance(this.wall1.position, this.wall1Pos1) >= 0.01f)) {
            // With the door closed, the player's z picks the next loop. Below z = -13.62665, a
            // ball appears at ball1Pos1, cannon1 stops, bombs 1 to 3 halt, and the level returns
            // to step 1. Otherwise the ball appears at ball1Pos2 and step 3 repeats.
            if (this.player.position.z < -13.62665f) {
                this.ball1 = (Transform)Object.Instantiate(this.ballPrefab, this.ball1Pos1, Quaternion.identity);
                BallUpdate ballScript = (BallUpdate)this.ball1.GetComponent("BallUpdate");
                ballScript.applyGravity = false;
                this.cannon1.startShooting = false;
                this.step = 1;
                this.bomb1.speed = 0;
                this.bomb2.speed = 0;
                this.bomb3.speed = 0;
            } else {
                this.ball1 = (Transform)Object.Instantiate(this.ballPrefab, this.ball1Pos2, Quaternion.identity);
                BallUpdate ballScript = (BallUpdate)this.ball1.GetComponent("BallUpdate");
                ballScript.applyGravity = false;
                this.step = 3;
            }
        }
    }
    /// <summary>
    /// Step logic runs first, so a step change made this frame (such as opening the door) already
    /// affects where wall1 is pulled.
    /// </summary>
    public void Update() {
        if (this.step == 1) this.UpdateStep1(); else if (this.step == 2) this.UpdateStep2(); else if (this.step == 3) this.UpdateStep3(); else if (this.step == 5) this.UpdateStep5();
        if (this.closeDoor) {
            this.wall1.position = Vector3.Lerp(this.wall1.position, this.wall1Pos1, 3 * Time.deltaTime);
            // Only steps 2 and 4 react to the door closing; in other steps closeDoor just moves
            // the wall.
            if (this.step == 2) this.CloseDoor2(); else if (this.step == 4) this.CloseDoor4();
        } else {
            this.wall1.position = Vector3.Lerp(this.wall1.position, this.wall1Pos2, 3 * Time.deltaTime);
        }
        this.MoveLand2();
    }
    /// <summary>
    /// Shuttles land2 between its start position and land2Pos, flipping direction when within 0.03
    /// of the target. It moves a grounded player by the same per-frame offset so that they ride
    /// along.
    /// </summary>
    public void MoveLand2() {
        Vector3 movement = this.land2.position;
        Vector3 target = this.land2InitPos;
        if (this.land2DirectionFlag) {
            target = this.land2Pos;
        }
        this.land2.position = Vector3.Lerp(this.land2.position, target, this.land2Speed * Time.deltaTime);
        if (!(Vector3.Distance(this.land2.position, target) >= 0.03f)) {
            this.land2DirectionFlag = !this.land2DirectionFlag;
        }
        movement = this.land2.position - movement;
        // The player counts as on land2 only strictly between z = 10.27368 and 16.29137.
        if (!(this.player.position.z <= 10.27368f)) {
            if (!(this.player.position.z >= 16.29137f)) {
                if (this.playerScript.isGrounded) {
                    this.player.position = this.player.position + movement;
                }
            }
        }
    }
    public void OnGUI() {
        if (this.step == 0) this.BuildInfo();
    }
    public void BuildInfo() {
        GUI.skin = this.skin;
        // Centres a group inset 5 pixels on each side. At 1280×720, width 1270 gives halfWidth
        // 635, so the left edge is 640 - 635 = 5.
        int width = Screen.width - 10;
        int height = Screen.height - 10;
        float centerX = Screen.width / 2;
        float centerY = Screen.height / 2;
        int halfWidth = width / 2;
        int halfHeight = height / 2;
        GUI.BeginGroup(new Rect(centerX - halfWidth, centerY - halfHeight, width, height));
        GUI.Box(new Rect(0, 30, width, height), MyString.STRING24);
        // The button is sized from its label: 1.5 times its natural width and twice its height. It
        // is centred horizontally, 20 pixels above the group's bottom.
        Vector2 buttonSize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
        float buttonWidth = buttonSize.x * 1.5f;
        float buttonHeight = buttonSize.y * 2;
        if (GUI.Button(new Rect(halfWidth - (buttonWidth / 2), height - buttonHeight - 20, buttonWidth, buttonHeight), MyString.STRING14)) {
            this.mainCamera.start = true;
            this.step = 1;
        }
        GUI.EndGroup();
    }
}
