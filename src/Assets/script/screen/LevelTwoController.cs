/*
 * Runs the second level. Before and during play, land1 shuttles between two positions carrying a
 * grounded player, and the intro button starts the red balls falling. In step 1, standing grounded
 * on land2 or land3 makes that platform sink slowly until it drops below yLimit. After that,
 * Update lets it fall at 5 units per second for good, whatever the step.
 */
using UnityEngine;

[System.Serializable]
public class LevelTwoController : UnityEngine.MonoBehaviour {
    public GUISkin skin;
    public Transform player;
    public MainCameraScript mainCamera;
    public Transform land1;
    public Vector3 land1Pos1;
    public Vector3 land1Pos2;
    public float land1Speed;
    public BallUpdate red1;
    public BallUpdate red2;
    public BallUpdate red3;
    public BallUpdate red4;
    public Transform land2;
    public Transform land3;
    public float landDrop;
    public float yLimit;
    /// <summary>
    /// Starts false, so land1 first heads to land1Pos2.
    /// </summary>
    private bool toPos1;
    private int step;
    private bool land2Fall;
    private bool land3Fall;
    private PlayerShootControl playerScript;
    public Font bigFont;
    public LevelTwoController() {
        this.land1Speed = 1;
        this.landDrop = 0.3f;
        this.yLimit = -0.5f;
    }
    public void Start() {
        this.playerScript = (PlayerShootControl)this.player.GetComponent(typeof(PlayerShootControl));
        int fontSize = (int)(Screen.height * 0.04f);
        this.skin.button.fontSize = fontSize;
        this.skin.label.fontSize = fontSize;
        this.skin.box.fontSize = fontSize;
    }
    public void Update() {
        if (this.step == 0) this.MoveLand1(); else if (this.step == 1) {
            this.MoveLand1();
            // player can be destroyed, and UpdateStep1 reads its position.
            if (this.player != null) this.UpdateStep1();
        }
        if (this.land2Fall) {
            Vector3 position = this.land2.position;
            position.y -= 5 * Time.deltaTime;
            this.land2.position = position;
        }
        if (this.land3Fall) {
            Vector3 position = this.land3.position;
            position.y -= 5 * Time.deltaTime;
            this.land3.position = position;
        }
    }
    /// <summary>
    /// Eases land1 toward the current target and flips the target when within 0.03. A grounded
    /// player strictly between z = -14.03296 and -7.266509 is shifted by land1's offset so they
    /// ride along.
    /// </summary>
    public void MoveLand1() {
        Vector3 target = this.land1Pos1;
        Vector3 movement = this.land1.position;
        if (!this.toPos1) {
            target = this.land1Pos2;
        }
        this.land1.position = Vector3.Lerp(this.land1.position, target, this.land1Speed * Time.deltaTime);
        if (!(Vector3.Distance(this.land1.position, target) >= 0.03f)) {
            this.toPos1 = !this.toPos1;
        }
        movement = this.land1.position - movement;
        if (this.player != null && !(this.player.position.z <= -14.03296f)) {
            if (!(this.player.position.z >= -7.266509f)) {
                if (this.playerScript.isGrounded) {
                    this.player.position = this.player.position + movement;
                }
            }
        }
    }
    public void UpdateStep1() {
        if (!this.land2Fall) {
            // land2's zone is z between 3.207686 and 5.971784; land3's zone, below, is 7.064567 to
            // 9.88009.
            if (!(this.player.position.z <= 3.207686f)) {
                if (!(this.player.position.z >= 5.971784f)) {
                    if (this.playerScript.isGrounded) {
                        Vector3 position = this.land2.position;
                        // Sinks at landDrop per second while the player stands on it. With the
                        // defaults, a platform at y 0 passes yLimit -0.5 after about 0.5 / 0.3 ≈
                        // 1.7 seconds of standing.
                        position.y -= this.landDrop * Time.deltaTime;
                        this.land2.position = position;
                        if (!(this.land2.position.y >= this.yLimit)) {
                            this.land2Fall = true;
                        }
                    }
                    // A player in land2's band cannot be in land3's, so the land3 check is skipped
                    // this frame.
                    return;
                }
            }
        }
        if (!this.land3Fall) {
            if (!(this.player.position.z <= 7.064567f)) {
                if (!(this.player.position.z >= 9.88009f)) {
                    if (this.playerScript.isGrounded) {
                        Vector3 position = this.land3.position;
                        position.y -= this.landDrop * Time.deltaTime;
                        this.land3.position = position;
                        if (!(this.land3.position.y >= this.yLimit)) {
                            this.land3Fall = true;
                        }
                    }
                }
            }
        }
    }
    public void OnGUI() {
        if (this.step == 0) this.BuildInfo();
    }
    public void BuildInfo() {
        GUI.skin = this.skin;
        // Same centred, 5-pixel-inset panel as the other levels.
        int width = Screen.width - 10;
        int height = Screen.height - 10;
        float centerX = Screen.width / 2;
        float centerY = Screen.height / 2;
        int halfWidth = width / 2;
        int halfHeight = height / 2;
        GUI.BeginGroup(new Rect(centerX - halfWidth, centerY - halfHeight, width, height));
        GUI.Box(new Rect(0, 30, width, height), MyString.STRING22);
        Vector2 buttonSize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING14));
        float buttonWidth = buttonSize.x * 1.5f;
        float buttonHeight = buttonSize.y * 2;
        if (GUI.Button(new Rect(halfWidth - (buttonWidth / 2), height - buttonHeight - 20, buttonWidth, buttonHeight), MyString.STRING14)) {
            this.mainCamera.start = true;
            this.step = 1;
            // Turns gravity on for the four red balls as play starts.
            this.red1.applyGravity = true;
            this.red2.applyGravity = true;
            this.red3.applyGravity = true;
            this.red4.applyGravity = true;
        }
        GUI.EndGroup();
    }
}
