/*
 * Runs the first level as a chain of numbered steps dispatched from Update. After the intro panel
 * at step 0, the first door closes and the bombs start. Destroying key1, then key2, opens walls
 * and slides land1 with its wall and cannon aboard. Once cannon1 is gone and the grounded player
 * crosses onto land2, four red balls are dropped in, and three seconds later land3 carries the
 * portal into place. Most steps end when an eased object comes within 0.003 of its target.
 */
using UnityEngine;

[System.Serializable]
public class LevelOneController : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Public, so its starting value can come from the saved component; at 0, OnGUI shows the intro
    /// panel.
    /// </summary>
    public int step;
    public Transform player;
    public MainCameraScript mainCamera;
    public GUISkin skin;
    public BombUpdate bomb1;
    public BombUpdate bomb2;
    public BombUpdate bomb3;
    public Transform wall1;
    public Vector3 wall1Pos1;
    public Vector3 wall1Pos2;
    public Transform wall2;
    public Vector3 wall2Pos;
    public Transform land1;
    public Vector3 land1Pos;
    public Transform land2;
    public Vector3 land2Pos;
    public Transform land3;
    public Vector3 land3Pos;
    public Transform portal;
    public Transform key1;
    public Transform key2;
    public Transform cannon1;
    public Transform redBallPrefab;
    public Font bigFont;
    public LevelOneController() {
    }
    public void Start() {
        int fontSize = (int)(Screen.height * 0.04f);
        skin.button.fontSize = fontSize;
        skin.label.fontSize = fontSize;
        skin.box.fontSize = fontSize;
    }
    public void Update() {
        // Step 7 has no branch: the level idles there while the Invoke from step 6 is pending.
        if (this.step == 1) this.UpdateStep1(); else if (this.step == 2) this.UpdateStep2(); else if (this.step == 3) this.UpdateStep3(); else if (this.step == 4) this.UpdateStep4(); else if (this.step == 5) this.UpdateStep5(); else if (this.step == 6) this.UpdateStep6(); else if (this.step == 8) this.UpdateStep8();
    }
    public void UpdateStep8() {
        Vector3 previousPosition = this.land3.position;
        this.land3.position = Vector3.Lerp(this.land3.position, this.land3Pos, 5 * Time.deltaTime);
        // portal moves by land3's offset this frame so it stays attached to land3. The null check
        // lets it be destroyed without error.
        if (this.portal != null) this.portal.position = this.portal.position + (this.land3.position - previousPosition);
    }
    /// <summary>
    /// Called only by name, through Invoke in UpdateStep6.
    /// </summary>
    public void UpdateStep7() {
        this.step = 8;
    }
    public void UpdateStep6() {
        // Runs for a single frame. Moving straight to step 7 keeps later frames from spawning more
        // balls.
        Object.Instantiate(this.redBallPrefab, new Vector3(0, 3.7f, -0.8406249f), Quaternion.identity);
        Object.Instantiate(this.redBallPrefab, new Vector3(0, 3.7f, -0.3119659f), Quaternion.identity);
        Object.Instantiate(this.redBallPrefab, new Vector3(0, 3.7f, 0.2166932f), Quaternion.identity);
        Object.Instantiate(this.redBallPrefab, new Vector3(0, 3.7f, 0.712311f), Quaternion.identity);
        this.step = 7;
        this.Invoke("UpdateStep7", 3);
    }
    /// <summary>
    /// Waits for cannon1 to be destroyed, then eases land2 in. Advances once the player is past z =
    /// -1.2 and grounded.
    /// </summary>
    public void UpdateStep5() {
        if (this.cannon1 == null) {
            this.land2.position = Vector3.Lerp(this.land2.position, this.land2Pos, 5 * Time.deltaTime);
            if (!(this.player.position.z <= -1.2f)) {
                // MainCameraScript.CONTROL picks which controller answers IsGrounded: the mobile
                // one above 0, otherwise the PC one.
                if (MainCameraScript.CONTROL > 0) {
                    MobilePlayerController mobileController = (MobilePlayerController)this.player.GetComponent("MobilePlayerController");
                    if (mobileController.IsGrounded()) {
                        this.step = 6;
                    }
                } else {
                    PCPlayerController pcController = (PCPlayerController)this.player.GetComponent("PCPlayerController");
                    if (pcController.IsGrounded()) {
                        Debug.Log("step 6");
                        this.step = 6;
                    }
                }
            }
        }
    }
    /// <summary>
    /// After key2 is destroyed, wall1 opens while land1 eases to land1Pos. wall2 and cannon1 get
    /// land1's per-frame offset so they ride along. Completion is judged by wall1 alone, so land1
    /// stops wherever it is at that moment.
    /// </summary>
    public void UpdateStep4() {
        if (this.key2 == null) {
            this.wall1.position = Vector3.Lerp(this.wall1.position, this.wall1Pos2, 5 * Time.deltaTime);
            Vector3 previousPosition = this.land1.position;
            this.land1.position = Vector3.Lerp(this.land1.position, this.land1Pos, 5 * Time.deltaTime);
            Vector3 movement = this.land1.position - previousPosition;
            this.wall2.position = this.wall2.position + movement;
            this.cannon1.position = this.cannon1.position + movement;
            // A Lerp with 5 * deltaTime closes a share of the gap each frame (about 8% at 60 fps),
            // so a threshold is needed to end the step.
            if (!(Vector3.Distance(this.wall1.position, this.wall1Pos2) >= 0.003f)) {
                this.step = 5;
            }
        }
    }
    public void UpdateStep3() {
        if (this.key1 == null) {
            this.wall2.position = Vector3.Lerp(this.wall2.position, this.wall2Pos, 5 * Time.deltaTime);
            if (!(Vector3.Distance(this.wall2.position, this.wall2Pos) >= 0.003f)) {
                this.step = 4;
            }
        }
    }
    public void UpdateStep2() {
        // Sets the three bombs moving in one frame and moves straight on.
        this.bomb1.speed = 0.3f;
        this.bomb2.speed = 0.3f;
        this.bomb3.speed = 0.3f;
        this.step = 3;
    }
    public void UpdateStep1() {
        this.wall1.position = Vector3.Lerp(this.wall1.position, this.wall1Pos1, 5 * Time.deltaTime);
        if (!(Vector3.Distance(this.wall1.position, this.wall1Pos1) >= 0.003f)) {
            this.step = 2;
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
        GUI.Box(new Rect(0, 30, width, height), MyString.STRING21);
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
