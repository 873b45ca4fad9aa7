/*
 * Runs an upgrade shop screen. Start reads the saved money, shows it, and calls UpdateLevel to
 * read the weapon levels. Each frame, Update turns mouse drags into scrollY. OnGUI clamps scrollY
 * and draws a scrollable list with three items: the laser upgrade, the rocket purchase or upgrade,
 * and an extra life. Life and first rocket purchases are bought directly, while upgrades only set
 * the popUp fields and raise isPopUp so that PopUp asks for confirmation. Every successful
 * purchase goes through UpdateMoney and UpdateStatus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UpgradeItems : MonoBehaviour
{
    public Texture laser;
    public Texture rocket;
    public Texture life;

    /// <summary>
    /// Each level is the saved PlayerPrefs value plus one, so a saved 0 shows as Level 1.
    /// </summary>
    int laserLevel;
    int rocketLevel;

    public int laserPrice = 1000;
    public int rocketPrice = 1500;

    public GUIText money;
    public GUIText status;
    public Material fontGreen;
    public Material fontRed;

    public GUISkin skin;
    public GUISkin skinPopUp;
    public Texture scrollTop;
    public Texture scrollBottom;
    public Button backButton;

    GUIStyle style;

    /// <summary>
    /// Height of the scrolled content. The laser box spans y 10 to 100, the rocket box 110 to 230,
    /// and the life box 240 to 315.
    /// </summary>
    int totalH = 350;
    Vector2 scrollPosition = Vector2.zero;
    public virtual void Start()
    {
        isPopUp = false;
        prevY = -1;
        scrollY = 0;
        isScrolling = false;

        popUpTexture = laser;

        // The "score" key holds the spendable money, and UpdateMoney writes it back after each
        // purchase.
        currentMoney = PlayerPrefs.GetInt ("score", 0);
        money.text = currentMoney.ToString ();

        style = new GUIStyle ();

        status.enabled = false;

        backButton.levelName = Variables.previousScene;

        // Defaults for the pop-up fields until an Upgrade button fills them in.
        popUpLevel = 1;
        popUpPrice = 1000;

        UpdateLevel ();
    }
    public virtual void UpdateLevel()
    {
        laserLevel = PlayerPrefs.GetInt ("weapon_level_1", 0) + 1;
        rocketLevel = PlayerPrefs.GetInt ("weapon_level_2", 0) + 1;
    }
    public virtual void Update()
    {
        CheckMouse();
    }

    /// <summary>
    /// State 0 shows a green success message and state 1 a red warning. The text blinks by swapping
    /// its material with null every 0.2 s for 1.6 s, stays lit for 5 s, and then hides.
    /// </summary>
    public virtual System.Collections.IEnumerator UpdateStatus(int state) {
        Material material = fontGreen;
        switch (state) {
        case 0:
            status.text = "Item has been purchased!";
            break;
        case 1:
            status.text = "Not enough money!";
            material = fontRed;
            break;
        }
        status.material = material;
        status.enabled = true;
        yield return new WaitForSeconds(0.2f);
        status.material = null;
        yield return new WaitForSeconds(0.2f);
        status.material = material;
        yield return new WaitForSeconds(0.2f);
        status.material = null;
        yield return new WaitForSeconds(0.2f);
        status.material = material;
        yield return new WaitForSeconds(0.2f);
        status.material = null;
        yield return new WaitForSeconds(0.2f);
        status.material = material;
        yield return new WaitForSeconds(0.2f);
        status.material = null;
        yield return new WaitForSeconds(0.2f);
        status.material = material;
        yield return new WaitForSeconds(5);
        status.enabled = false;
    }
    /// <summary>
    /// A prevY of -1 means the button was not held on the last frame. The first held frame only
    /// records the y position. Each later frame adds the movement to scrollY, so if prevY is 200
    /// and the mouse is now at 230, scrollY grows by 30.
    /// </summary>
    public virtual void CheckMouse()
    {
        if(Input.GetMouseButton(0))
        {
            if(prevY != -1)
            {
                int pos = (int)(Input.mousePosition.y - prevY);
                prevY = Input.mousePosition.y;
                scrollY += pos;
                isScrolling = true;
            }
            else
            {
                prevY = Input.mousePosition.y;
                isScrolling = false;
            }
        }
        else
        {
            prevY = -1;
            isScrolling = false;
        }
    }
    public virtual void DrawLife(int y, int winPromptW)
    {
        GUI.Box(new Rect(0, y, winPromptW, 75), string.Empty);

        GUI.DrawTexture (new Rect (10, y + 10, 50, 50), life);

        // Saved "life" is 0 until bought and 1 afterwards, which makes this a one-time purchase at
        // a fixed 5000.
        int price = 5000;
        string tag = null;
        if (PlayerPrefs.GetInt ("life", 0) == 0) {
            // The button is still drawn while the pop-up is open, but the !isPopUp check ignores
            // its clicks.
            if (GUI.Button (new Rect (winPromptW - 110, y + 10, 100, 55), "Buy") && !isPopUp) {
                if (currentMoney < price) {
                    StartCoroutine (UpdateStatus (1));
                } else {
                    StartCoroutine (UpdateStatus (0));
                    PlayerPrefs.SetInt ("life", 1);
                    UpdateMoney (price);
                }
            }
        } else {
            // When nothing is purchased, tag stays null and concatenates as an empty string in the
            // label.
            tag = " (PURCHASED)";
        }

        GUI.Label (new Rect (70, y + 5, winPromptW - 190, 70), "Extra Life" + tag + "\n" + "Cost: " + price.ToString() + "\n" + "+1 additional life, without additional bonus money");
    }
    public virtual void DrawLaser(int y, int winPromptW)
    {
        GUI.Box(new Rect(0, y, winPromptW, 90), string.Empty);

        GUI.DrawTexture (new Rect (10, y + 10, 50, 50), laser);

        // The upgrade cost is half of laserPrice, so the default of 1000 gives 500 at every level.
        int price = laserPrice / 2;

        string currentLevel =  " Level " + laserLevel.ToString() + " (EQUIPED)\n";
        string bonus = string.Empty;
        if (laserLevel > 1) {
            // Adds 1.5% per level above 1, so level 3 shows +3%.
            float bonusCharging = 1.5f * (laserLevel - 1);
            bonus = "+" + bonusCharging.ToString() + "%";
        }
        GUI.Label (new Rect (70, y + 10, winPromptW - 190, 70), "Small Laser Gun " + currentLevel + "Cost: " + price.ToString() + ", Range: 3, Damage: 1" + "\n" + "Energy/shoot: 20%, Charging/sec: 3%" + bonus);

        // With MAX_LEVEL at 5, the Upgrade button disappears once the saved value reaches 4.
        if (laserLevel < MAX_LEVEL) {
            if (GUI.Button (new Rect (winPromptW - 110, y + 10, 100, 70), "Upgrade") && !isPopUp) {
                popUpTexture = laser;
                popUpPrice = price;
                popUpLevel = laserLevel;
                popUpText = "+1.5% charging speed";
                popUpPrefab = "weapon_level_1";
                isPopUp = true;
            }
        }
    }
    /// <summary>
    /// Blinks the money text red and ends with the material cleared.
    /// </summary>
    public virtual System.Collections.IEnumerator MoneyAnimation() {
        yield return new WaitForSeconds(0.2f);
        money.material = null;
        yield return new WaitForSeconds(0.2f);
        money.material = fontRed;
        yield return new WaitForSeconds(0.2f);
        money.material = null;
        yield return new WaitForSeconds(0.2f);
        money.material = fontRed;
        yield return new WaitForSeconds(0.2f);
        money.material = null;
        yield return new WaitForSeconds(0.2f);
        money.material = fontRed;
        yield return new WaitForSeconds(0.2f);
        money.material = null;
        yield return new WaitForSeconds(0.2f);
        money.material = fontRed;
        yield return new WaitForSeconds(0.2f);
        money.material = null;
    }

    /// <summary>
    /// UpdateMoney does not check the balance itself; every caller tests currentMoney against the
    /// price first.
    /// </summary>
    public virtual void UpdateMoney(int price)
    {
        currentMoney -= price;
        PlayerPrefs.SetInt ("score", currentMoney);
        money.text = currentMoney.ToString();
        StartCoroutine (MoneyAnimation ());
    }
    public virtual void DrawRocket(int y, int winPromptW)
    {
        GUI.Box(new Rect(0, y, winPromptW, 120), string.Empty);

        GUI.DrawTexture (new Rect (10, y + 10, 50, 50), rocket);

        string tag = "Buy";
        string currentLevel =  "Small Rocket Launcher Level " + rocketLevel.ToString();
        // A saved "weapon2" of 2 marks the rocket launcher as owned.
        int currentWeapon = PlayerPrefs.GetInt("weapon2", 0);
        int price = rocketPrice;
        if (currentWeapon == 2) {
            currentLevel += " (EQUIPED)";
            tag = "Upgrade";
            // Once the launcher is owned, upgrades cost half, so the default 1500 becomes 750.
            price /= 2;
        }

        string bonusMaxEnergy = string.Empty;
        if (rocketLevel > 1) {
            float bonus = 25 * (rocketLevel - 1);
            bonusMaxEnergy = "\n Max energy: +" + bonus.ToString() + "%";
        }
        GUI.Label (new Rect (70, y + 10, winPromptW - 190, 100), currentLevel + "\n" + "Cost: " + price.ToString() +", Range: 5, Damage: 2 (direct), 1 (nearby)" + "\n" + "Energy/shoot: 100%, Charging/sec: 15%" + bonusMaxEnergy);

        if (rocketLevel < MAX_LEVEL) {
            if (GUI.Button (new Rect (winPromptW - 110, y + 10, 100, 70), tag) && !isPopUp) {
                // If the launcher is not owned yet, it is bought outright at the full rocketPrice
                // with no pop-up.
                if (currentWeapon != 2) {
                    if (currentMoney < rocketPrice) {
                        StartCoroutine (UpdateStatus (1));
                    } else {
                        StartCoroutine (UpdateStatus (0));
                        PlayerPrefs.SetInt ("weapon2", 2);
                        UpdateMoney (rocketPrice);
                    }
                } else {
                    popUpTexture = rocket;
                    popUpPrice = price;
                    popUpLevel = rocketLevel;
                    popUpText = "+25% max energy";
                    popUpPrefab = "weapon_level_2";
                    isPopUp = true;
                }
            }
        }
    }
    /// <summary>
    /// The box grows by 40 px when money is short so there is room for the warning line. The box is
    /// centred on the screen, shifted 10 px up and to the left.
    /// </summary>
    public virtual void PopUp()
    {
        GUI.skin = skinPopUp;
        int w = 300;
        int h = 150;
        if (currentMoney < popUpPrice) {
            h += 40;
        }
        float centerX = Screen.width / 2;
        float centerY = Screen.height / 2;
        int halfW = w / 2;
        int halfH = h / 2;
        GUI.BeginGroup (new Rect(centerX - halfW - 10, centerY - halfH - 10, w, h));
        GUI.Box (new Rect (0, 0, w, h), string.Empty);

        GUI.DrawTexture (new Rect (10, 10, 80, 80), popUpTexture);
        // The pop-up shows the level the item will reach, one above the current level.
        int level = popUpLevel + 1;
        GUI.Label (new Rect (10, 100, 80, 40), "Level " + level.ToString());

        if (GUI.Button(new Rect(110, 10, 160, 80), "Upgrade!" + "\n" + "Cost: " + popUpPrice.ToString() + "\n" + popUpText)) {
            if(currentMoney < popUpPrice) {
                StartCoroutine(UpdateStatus(1));
            } else {
                StartCoroutine(UpdateStatus(0));
                // Storing the current displayed level raises the saved value by one, because the
                // displayed level is the saved value plus one. For example, displayed level 2
                // (saved 1) is stored as 2, which reads back as level 3.
                PlayerPrefs.SetInt(popUpPrefab, popUpLevel);
                UpdateMoney(popUpPrice);
                UpdateLevel ();
            }
            // The pop-up closes after the click whether or not the purchase succeeded.
            isPopUp = false;
        } else if (GUI.Button(new Rect(110, 100, 160, 40), "Cancel")) {
            isPopUp = false;
        }

        if(currentMoney < popUpPrice) {
            // labelStyle refers to the skin's own label style, so changing its colour changes the
            // skin. The line after the label resets it to the button colour.
            GUIStyle labelStyle = GUI.skin.label;
            labelStyle.normal.textColor = Color.red;
            GUI.Label(new Rect(10, 160, 280, 20), "Not enough money!", labelStyle);
            GUI.skin.label.normal.textColor = GUI.skin.button.normal.textColor;
        }

        GUI.EndGroup ();
    }

    string popUpText;
    string popUpPrefab;
    int popUpPrice;
    int popUpLevel;
    bool isPopUp = false;

    bool isScrolling;
    float prevY;
    float scrollY;
    int currentMoney;
    Texture popUpTexture;
    int MAX_LEVEL = 5;
    public virtual void OnGUI() {
        GUI.skin = skin;

        // The list is 30 px narrower than the screen and starts 85 px from the top. The visible
        // height leaves 100 px of the screen for the surrounding UI.
        int winPromptW = Screen.width - 30;
        int h = Screen.height - 100;
        int scrollW = 0;

        // If Screen.height is 400, h is 300 and maxScroll is 50, so scrollY is kept within 0 to
        // 50. When the content fits, there is no clamping and no space is reserved for the
        // scrollbar.
        int maxScroll = totalH - h;
        if (maxScroll > 0) {
            scrollW = 45;
            if (scrollY > maxScroll) {
                scrollY = maxScroll; 
            } else if (scrollY < 0) {
                scrollY = 0;
            }
        }
        Rect rect = new Rect(15, 85, winPromptW, totalH);
        GUI.BeginGroup(rect);
        scrollPosition = GUI.BeginScrollView (new Rect (0, 0, winPromptW, h), scrollPosition, new Rect (0, 0, winPromptW, totalH), false, false);
        // The scroll view is only forced to scrollY during a drag; at other times it keeps its own
        // scrollPosition.
        if(isScrolling) {
            GUI.ScrollTo(new Rect(0, scrollY, winPromptW, h));
        }

        int y = 10;

        // The item rows are 45 px narrower while the list can scroll.
        winPromptW = winPromptW - scrollW;

        DrawLaser(y, winPromptW);
        y += 100;

        DrawRocket (y, winPromptW);
        y += 130;

        DrawLife (y, winPromptW);

        GUI.EndScrollView ();

        // The height of the fade images is a fifth of the view, capped at 100 px.
        int scrollH = h / 5;
        if (scrollH > 100) {
            scrollH = 100;
        }
        // The top image shows when content is hidden above, and the bottom image when more lies
        // below.
        if (scrollPosition.y > 0) {
            GUI.DrawTexture (new Rect (0, 0, winPromptW, scrollH), scrollTop);
        }
        if (scrollPosition.y < totalH - h) {
            GUI.DrawTexture (new Rect (0, h - scrollH, winPromptW, scrollH), scrollBottom);
        }
        GUI.EndGroup ();


        // The pop-up is drawn after the list group so that it appears on top.
        if (isPopUp) {
            PopUp ();
        }
    }
}
