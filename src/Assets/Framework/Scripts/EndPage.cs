/*
 * Shows the end-of-level page. Awake sets the label texts and, on screens above 300 dpi, a larger
 * layout; Start then picks one of three states from nextAction and level. In the score state the
 * buttons stay hidden while a chain of coroutines reveals the three rows one after another, each
 * flashing green and white. The chain adds the level result to the total saved under the "score"
 * preference, then re-enables the buttons. Update polls clicks, so only enabled buttons load a
 * scene and destroy the page.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EndPage : MonoBehaviour
{
    public GameObject btnMenu; // MENU
    public GameObject btnRetry; // RETRY
    public GameObject btnNext; // NEXT
    public GameObject text; // SCORE:

    /// <summary>
    /// Scene name loaded by the menu button; a null or empty value makes LoadLevel quit the
    /// application instead.
    /// </summary>
    public string menuAction; // actions for menu button
    public string nextAction; // action for next button

    public bool isDeath; // if died

    // score table
    public GUIText score1text; // 1
    public GUIText score2text; // 2
    public GUIText score3text; // 3

    public GUIText score1; // seconds
    public GUIText score2; // coins
    public GUIText score3; // total

    /// <summary>
    /// Multiplies the per-life bonus in Start; at 0 or below with a non-empty nextAction, Start
    /// changes nothing.
    /// </summary>
    public int level; // current level

    /// <summary>
    /// Starts as the saved "score" value in Start, gets the level result added in UpdateScore3, and
    /// is written back there.
    /// </summary>
    private int totalScore; // calculate total

    public GUITexture background;
    public Font bigFont;

    public virtual void Awake()
    {
        score1text.text = MyString.STRING66;
        score3text.text = MyString.STRING87;

        text.guiText.text = MyString.STRING109;


        // Only for screens reported above 300 dpi; on others the layout set in the scene is kept.
        if(Screen.dpi > 300)
        {
            // adjust larger for larger screen

            // background
            var _bgPixelInset = background.pixelInset;
            // pixelInset and pixelOffset return struct copies, so each change is made on a local
            // copy and assigned back. Width 700 with x at -350 centers the background
            // horizontally, and height 300 with y at -100 spans -100 to 200.
            _bgPixelInset.width = 700;
            background.pixelInset = _bgPixelInset;

            _bgPixelInset = background.pixelInset;
            _bgPixelInset.x = -350;
            background.pixelInset = _bgPixelInset;

            _bgPixelInset = background.pixelInset;
            _bgPixelInset.height = 300;
            background.pixelInset = _bgPixelInset;

            _bgPixelInset = background.pixelInset;
            _bgPixelInset.y = -100;
            background.pixelInset = _bgPixelInset;


            // score texts
            var _x = -300;
            // Labels move to x -300 and values to x 300; rows sit at y 95 and 55, while the third
            // row keeps its y from the scene.
            var _offset = score1text.pixelOffset;
            _offset.x = _x;
            score1text.pixelOffset = _offset;

            var _y1 = 95;
            _offset = score1text.pixelOffset;
            _offset.y = _y1;
            score1text.pixelOffset = _offset;
            _offset = score1.pixelOffset;
            _offset.y = _y1;
            score1.pixelOffset = _offset;

            var _scoreY2 = 55;
            _offset = score2text.pixelOffset;
            _offset.x = _x;
            score2text.pixelOffset = _offset;
            _offset = score2text.pixelOffset;
            _offset.y = _scoreY2;
            score2text.pixelOffset = _offset;
            _offset = score2.pixelOffset;
            _offset.y = _scoreY2;
            score2.pixelOffset = _offset;

            _offset = score3text.pixelOffset;
            _offset.x = _x;
            score3text.pixelOffset = _offset;

            // scores
            var _scoreX = 300;
            _offset = score1.pixelOffset;
            _offset.x = _scoreX;
            score1.pixelOffset = _offset;
            _offset = score2.pixelOffset;
            _offset.x = _scoreX;
            score2.pixelOffset = _offset;
            _offset = score3.pixelOffset;
            _offset.x = _scoreX;
            score3.pixelOffset = _offset;

            // fonts
            score1text.font = bigFont;
            score2text.font = bigFont;
            score3text.font = bigFont;
            score1.font = bigFont;
            score2.font = bigFont;
            score3.font = bigFont;

            text.guiText.font = bigFont;
            
            _offset = text.guiText.pixelOffset;
            // The heading moves up to y 130, above the first score row.
            _offset.y = 130;
            text.guiText.pixelOffset = _offset;
        }

    }

    // Use this for initialization
    public virtual void Start()
    {
        Debug.Log(MyString.STRING74 + " : " + nextAction);

        // The branches are exclusive: null and empty nextAction each hide the next button with
        // their own heading, and only a non-empty one with level above 0 starts the score
        // sequence.
        if (nextAction == null)
        {
            btnNext.guiTexture.enabled = false;
            text.guiText.text = MyString.STRING73;
        } else if (nextAction.Length <= 0) {
            
            btnNext.guiTexture.enabled = false;
            text.guiText.text = MyString.STRING74;

        } else if (level > 0) {

            // show score table
            score1text.enabled = true;
            score2text.enabled = true;
            score3text.enabled = true;

            // All buttons stay hidden, and so ignore clicks in CheckMouse, until UpdateScore3
            // finishes.
            btnMenu.guiTexture.enabled = false;
            btnRetry.guiTexture.enabled = false;
            btnNext.guiTexture.enabled = false;

            // left health

            var left = PlayerPrefs.GetInt("life");

            // Subtracts the stored "life" value from Health.HEALTH and clamps at 0. Example:
            // HEALTH 3, stored life 1 and level 2 give 2 left, a label ending in "2 x 20" and a
            // bonus of 40 passed to the coroutines.
            float _left = Health.HEALTH - left;

            if (_left < 0) _left = 0;

            var base_score = level * 10; // 10 coins
            
            score2text.text = MyString.STRING75 + _left + " x " + base_score + " ";
            
            // The float product is cast to int, dropping any fraction.
            base_score = (int)(_left * base_score);


            StartCoroutine(UpdateScore1(base_score));
            
            
            // Read after the coroutine starts, but its first step is a half-second wait, so the
            // total is loaded before UpdateScore3 adds to it.
            totalScore = PlayerPrefs.GetInt("score", 0);
            
            score3.text = totalScore.ToString();

        }
    }

    /// <summary>
    /// Waits half a second, plays the attached sound if any, shows Score.SCORE and flashes it
    /// green, white, green, white at 0.2 s steps, then hands value on to UpdateScore2.
    /// </summary>
    public virtual IEnumerator UpdateScore1(int value)
    {
        yield return new WaitForSeconds(0.5f);

        if (audio != null) audio.Play();

        score1.text = Score.SCORE.ToString();

        score1.material.color = Color.green;

        yield return new WaitForSeconds(0.2f);

        score1.material.color = Color.white;

        yield return new WaitForSeconds(0.2f);

        score1.material.color = Color.green;

        yield return new WaitForSeconds(0.2f);

        score1.material.color = Color.white;

        StartCoroutine(UpdateScore2(value));
    }

    public virtual IEnumerator UpdateScore2(int value)
    {
        yield return new WaitForSeconds(0.5f);

        if (audio != null) audio.Play();

        score2.text = value.ToString();

        score2.material.color = Color.green;

        yield return new WaitForSeconds(0.2f);

        score2.material.color = Color.white;

        yield return new WaitForSeconds(0.2f);

        score2.material.color = Color.green;

        yield return new WaitForSeconds(0.2f);

        score2.material.color = Color.white;

        // The total grows by Score.SCORE plus the bonus, the sum of the two rows shown above.
        StartCoroutine(UpdateScore3(Score.SCORE + value));
    }

    public virtual IEnumerator UpdateScore3(int add)
    {
        yield return new WaitForSeconds(0.5f);

        if (audio != null) audio.Play();

        totalScore += add;

        score3.text = totalScore.ToString();

        score3.material.color = Color.green;

        // Stored right after adding, before the remaining flashes.
        PlayerPrefs.SetInt("score", totalScore);

        yield return new WaitForSeconds(0.2f);

        score3.material.color = Color.white;

        yield return new WaitForSeconds(0.2f);

        score3.material.color = Color.green;

        yield return new WaitForSeconds(0.2f);

        score3.material.color = Color.white;

        yield return new WaitForSeconds(0.2f);

        // Unlike the other rows, the total is left green.
        score3.material.color = Color.green;

        btnMenu.guiTexture.enabled = true;
        btnRetry.guiTexture.enabled = true;
        // The next button is enabled here too.
        btnNext.guiTexture.enabled = true;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        CheckMouse();
    }

    public virtual void LoadLevel(string appName)
    {
        // A null or empty name quits the application instead of loading a scene.
        if (appName != "" && appName != null)
            Application.LoadLevel(appName);
        else
            Application.Quit();
    }

    public virtual void CheckMouse()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Buttons are checked in the order menu, retry, next; only the first enabled one under
            // the pointer acts on a click.
            if (btnMenu.guiTexture.enabled && btnMenu.guiTexture.HitTest(Input.mousePosition))
            {
                LoadLevel(menuAction);
                // The page object is destroyed right after the load is requested.
                Destroy(gameObject);
            }
            else if (btnRetry.guiTexture.enabled && btnRetry.guiTexture.HitTest(Input.mousePosition))
            {
                // Retry reloads the currently loaded scene by name.
                LoadLevel(Application.loadedLevelName);
                Destroy(gameObject);
            }
            else if (btnNext.guiTexture.enabled && btnNext.guiTexture.HitTest(Input.mousePosition))
            {
                LoadLevel(nextAction);
                Destroy(gameObject);
            }
        }
    }
}
