/*
 * Runs the weapon and item upgrade screen, storing purchases, levels, equipped slots and the
 * player's money in PlayerPrefs. Awake migrates older saved data and Start loads it. Each frame,
 * Update picks one of six tabs by icon clicks and CheckMouse turns mouse drags into a scroll
 * offset. OnGUI draws the selected tab's panel inside a scroll view, and over it a modal popup for
 * upgrading or equipping when isPopUp is set. Purchases go through UpdateMoney, which deducts and
 * persists the score, and UpdateStatus flashes a success or "not enough money" message.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Selects which layout the popup draws: Upgrade shows a price and confirm button, and Switch
/// offers the two weapon slots.
/// </summary>
public enum PopUpMode
{
	Message,
	Upgrade,
	Switch
}

[System.Serializable]
public class UpgradeItems1 : MonoBehaviour
{

	public Texture laser;
	public Texture rocket;
	public Texture life;
	public Texture flame;
	public Texture jet;
	public Texture charger;

	/// <summary>
	/// One-based levels filled by UpdateLevel from the stored zero-based values, so 0 means the
	/// weapon is not owned.
	/// </summary>
	public int laserLevel;
	public int rocketLevel;
	public int flameLevel;
	public int chargerLevel;

	public int laserPrice = 1000;  
	public int rocketPrice = 1500;
	public int flamePrice = 2500;

	public GUIText money;
	public GUIText status;
	public Material fontGreen;
	public Material fontRed;
	public GUISkin skin;
	
	public GUISkin skinPopUp;
	
	public Texture scrollTop;
	public Texture scrollBottom;
	
	
	/// <summary>
	/// ResizeTexture overwrites this with fontHeight*8, and OnGUI compares it with the visible
	/// height to decide whether scrolling is needed.
	/// </summary>
	private int totalH = 200; // everything in scroll view
	private Vector2 scrollPosition  = Vector2.zero;
	/// <summary>
	/// -1 is a sentinel meaning "no previous mouse sample", set while the button is up.
	/// </summary>
	private float prevY ;
	private float scrollY ;
	private bool isScrolling;
	
	private int currentMoney ;

	public Button backButton;
	private GUIStyle style;
	
	// PopUp
	private bool isPopUp ;
	/// <summary>
	/// Only meaningful while isPopUp is true; the Draw methods set it together with the popUp
	/// fields below.
	/// </summary>
	private PopUpMode popUpMode ;
	
	private Texture popUpTexture ;
	private int popUpPrice ;
	/// <summary>
	/// Holds two kinds of value: in Upgrade mode it is the value written to popUpPrefab on
	/// purchase, and in Switch mode it is the weapon id (1, 2 or 3) to put in a slot.
	/// </summary>
	private int popUpLevel ;
	private string popUpText ;
	/// <summary>
	/// PlayerPrefs key that the Upgrade popup writes popUpLevel into when the purchase succeeds.
	/// </summary>
	private string popUpPrefab ;
	
	
	/// <summary>
	/// Selected tab, 0 to 5, matching guiIcon1 to guiIcon6 and the order of the Draw calls in
	/// OnGUI.
	/// </summary>
	public int index ;
	/// <summary>
	/// Upgrade buttons for laser, rocket, flame and charger are hidden once the displayed level
	/// reaches this value.
	/// </summary>
	private int MAX_LEVEL = 5;
	
	// weapon id per slot: 0 = none, 1 = laser, 2 = rocket, 3 = flame
	private int weapon1;
	private int weapon2;
	
	public Font bigFont;
	
	public GUITexture guiIcon1;
	public GUITexture guiIcon2;
	public GUITexture guiIcon3;
	public GUITexture guiIcon4;
	public GUITexture guiIcon5;
	public GUITexture guiIcon6;
	
	public GUIText money2;
	
	public GUITexture guiSelected;
	
	
	/// <summary>
	/// Pixel height of the money text, measured in ResizeTexture; all icon and scroll-area sizes
	/// scale from it.
	/// </summary>
	private int fontHeight;
	
	/// <summary>
	/// Scales every text and skin font to 4% of the screen height, then migrates saved data in
	/// steps tracked by the "sync" key, so each step runs only until its marker is stored.
	/// </summary>
	public virtual void Awake ()
	{
		int newFontSize = (int) (Screen.height* 0.04f);
		money.fontSize = newFontSize ;
		status.fontSize = newFontSize;
		money2.fontSize = newFontSize;
		
		skin.button.fontSize = newFontSize ;
		skin.label.fontSize = newFontSize;
		skin.box.fontSize = newFontSize;
		
		skinPopUp.button.fontSize = newFontSize ;
		skinPopUp.label.fontSize = newFontSize;
		skinPopUp.box.fontSize = newFontSize;
		
		money2.text = MyString.STRING66 + " : ";
			
		// sync the version
		int sync = PlayerPrefs.GetInt("sync" ,0) ;
		if (sync == 0)
		{
			int levelD = PlayerPrefs.GetInt("weapon_level_1" , -1);
			if (levelD == -1) PlayerPrefs.SetInt("weapon_level_1" , 0  );
			
			int weaponD = PlayerPrefs.GetInt("weapon2" , 0);
			if (weaponD == 2)
			{
				levelD = PlayerPrefs.GetInt("weapon_level_2" , -1);
				if (levelD == -1) PlayerPrefs.SetInt("weapon_level_2" , 0  );
			}
			
			PlayerPrefs.SetInt("sync" ,1);
			sync = 1;
		}
		
		// Stage 1 gives an empty slot 1 the laser. "sync" advances to 2 only when it does, so a
		// save with weapon1 already set keeps repeating this check on each Awake.
		if (sync == 1)
		{
			weapon1 = PlayerPrefs.GetInt("weapon1"  , 0);
			if (weapon1 == 0)
			{
				PlayerPrefs.SetInt("weapon1" , 1)  ; // laser is now always weapon1
				PlayerPrefs.SetInt("sync" ,2);
			}
		}

	}
	
	
	
	/// <summary>
	/// Reads the money text's on-screen height, so it must run after Awake has set the font size.
	/// For fontHeight 20, the icons are 60 px squares spaced 80 px apart at an inset y of -140, and
	/// totalH becomes 160.
	/// </summary>
	public virtual void ResizeTexture()
	{
		
		// resize the texture based on money font height
		Rect r = money.GetScreenRect(Camera.main);
		fontHeight = (int) r.height ;
		
		int iconSize = fontHeight* 3 ;
		int iconY = 0 - fontHeight*7;
		
		guiIcon1.pixelInset = new Rect(15, iconY, iconSize, iconSize);  
		// The selection highlight starts over the first icon, matching the initial index of 0.
		guiSelected.pixelInset = new Rect(15, iconY, iconSize, iconSize);  
		guiIcon2.pixelInset= new Rect(15 + fontHeight*4  , iconY, iconSize, iconSize);  
		
		guiIcon3.pixelInset= new Rect(15 + fontHeight*8  , iconY, iconSize, iconSize);  
		guiIcon4.pixelInset= new Rect(15 + fontHeight*12  , iconY, iconSize, iconSize);  
		guiIcon5.pixelInset= new Rect(15 + fontHeight*16  , iconY, iconSize, iconSize);  
		guiIcon6.pixelInset= new Rect(15 + fontHeight*20  , iconY, iconSize, iconSize);  
		
		totalH = fontHeight*8;
	}
	
	
	/// <summary>
	/// The weapon slots are reread here after Awake, because Awake may have just stored weapon1.
	/// </summary>
	public virtual void Start () 
	{
		ResizeTexture();
		
		isPopUp = false;
		prevY = -1;
		scrollY = 0;
		isScrolling = false;
		
		weapon2 = PlayerPrefs.GetInt("weapon2"  , 0);
		weapon1 = PlayerPrefs.GetInt("weapon1"  , 0);
		
		popUpTexture = laser;
		
		currentMoney = PlayerPrefs.GetInt("score" , 0);
		money.text = currentMoney.ToString();
		
		style = new GUIStyle();
		
		status.enabled = false;
		
		// Points the back button at whichever scene opened this one.
		backButton.levelName = Variables.previousScene;
		
		popUpLevel = 1;
		popUpPrice = 1000;
		
		UpdateLevel();
	
	}
	
	/// <summary>
	/// Stored levels are zero-based with -1 for "not bought", so adding 1 yields 0 for unowned and
	/// 1 or more for owned. For example, a stored 2 displays as level 3.
	/// </summary>
	public virtual void UpdateLevel()
	{
		
		laserLevel = PlayerPrefs.GetInt("weapon_level_1" , -1) + 1;
			
		rocketLevel = PlayerPrefs.GetInt("weapon_level_2" , -1) + 1;
		flameLevel = PlayerPrefs.GetInt("weapon_level_3" , -1) + 1;
	}
	
	/// <summary>
	/// Hit-tests each icon on the frame the left button goes down. The last icon that contains the
	/// point wins, and the highlight is moved onto its inset.
	/// </summary>
	public virtual void Update () 
	{
		CheckMouse();
		GUITexture[] icons = {guiIcon1, guiIcon2, guiIcon3, guiIcon4, guiIcon5, guiIcon6};
		for (int i = 0; i < icons.Length; i++)
			if (Input.GetMouseButtonDown(0) && icons[i].HitTest(Input.mousePosition))
			{
				index = i;
				guiSelected.pixelInset = icons[i].pixelInset;
			}
		
		
	}
	
	/// <summary>
	/// State 0 shows the success text in green and state 1 the shortage text in red; any other
	/// state keeps the current text in green. It blinks against white for about 1.6 s, holds the
	/// color for 5 s, then hides the text.
	/// </summary>
	public virtual IEnumerator UpdateStatus( int state)
	{
		// status 0 = upgrading complete , 1 = not enough dollar
		
		Color currentColor = Color.green;
		
		if (state == 0) status.text = MyString.STRING39;
		else if (state == 1) 
		{
			status.text = MyString.STRING40;
			currentColor = Color.red;
		}
		
		
		status.material.color = currentColor;
		status.enabled = true;
		status.active = true;
		yield return new WaitForSeconds(0.2f);
		status.material.color = Color.white;
		yield return new WaitForSeconds(0.2f);
		status.material.color = currentColor;
		yield return new WaitForSeconds(0.2f);
		status.material.color = Color.white;
		yield return new WaitForSeconds(0.2f);
		status.material.color = currentColor;
		yield return new WaitForSeconds(0.2f);
		
		status.material.color = Color.white;
		yield return new WaitForSeconds(0.2f);
		status.material.color = currentColor;
		yield return new WaitForSeconds(0.2f);
		
		status.material.color = Color.white;
		yield return new WaitForSeconds(0.2f);
		status.material.color = currentColor;
		yield return new WaitForSeconds(5.0f);
		
		status.enabled = false;
		status.active = false;
	}
	
	
	/// <summary>
	/// Builds scrollY from frame-to-frame vertical mouse movement while the left button is held.
	/// The first held frame only records prevY, so no jump is taken from an old position. Mouse y
	/// grows upward, so dragging up raises scrollY.
	/// </summary>
	public virtual void CheckMouse()
	{
		if (Input.GetMouseButton(0))
		{
			if (prevY != -1)
			{
				int delta = ( (int) (Input.mousePosition.y - prevY));
				prevY = Input.mousePosition.y;
				scrollY += delta;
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
	
	/// <summary>
	/// The jet is a one-time purchase at 1000. The buy button appears only while the "jet" key is
	/// 0, and clicks are ignored while a popup is open.
	/// </summary>
	public virtual void DrawJet(int y , int winPromptW)
	{
		GUI.Box( new Rect(0, y, winPromptW  , totalH-20), string.Empty);
		
		GUI.DrawTexture( new Rect(10 , y+10, 50,50) , jet);
		
		int jetPrice = 1000;
		
		int jetOwned = PlayerPrefs.GetInt("jet" , 0);
		
		string buttonText = MyString.STRING41;
		if (jetOwned == 0)
		{
			Vector2 vec = GUI.skin.button.CalcSize(new GUIContent(buttonText));
			int width = (int) (vec.x * 1.2f );
			int height= (int) (vec.y* 2);
			
			if (GUI.Button (new Rect (winPromptW - width - 10, y+10, width, height), buttonText ) )
			{
				if (!isPopUp)
				{
					if (currentMoney < jetPrice ) StartCoroutine(UpdateStatus(1));
					else 
					{
						StartCoroutine(UpdateStatus(0));
						PlayerPrefs.SetInt("jet" , 1);
						
						UpdateMoney(jetPrice );
					}
				}
			}
		}
		
		string notOwn = string.Empty;
		if (jetOwned != 0) notOwn = MyString.STRING42;
		GUI.Label (new Rect (70, y+5, winPromptW-190 , 180), MyString.STRING43 + notOwn + "\n" + MyString.STRING44+ ": " + jetPrice.ToString() + "\n" + MyString.STRING45);
	}
	
	
	/// <summary>
	/// The extra life is a one-time purchase at 5000. Any stored value above 0 counts as owned,
	/// which hides the button and adds the owned text.
	/// </summary>
	public virtual void DrawLife(int y , int winPromptW)
	{
		GUI.Box( new Rect(0, y, winPromptW, totalH-20), string.Empty);
		GUI.DrawTexture( new Rect(10 , y+10, 50,50) , life);
		
		
		int lifePrice = 5000;
		
		int lifeOwned = PlayerPrefs.GetInt("life" , 0);
		
		string buttonText = MyString.STRING41;
		string notOwn = string.Empty;
		if (lifeOwned <= 0)
		{
			Vector2 vec = GUI.skin.button.CalcSize(new GUIContent(buttonText));
			int width = (int) (vec.x * 1.2f );
			int height= (int) (vec.y* 2);
			if (GUI.Button (new Rect (winPromptW - width - 10, y+10, width, height), buttonText ) )
			{
				if (!isPopUp)
				{
					if (currentMoney < lifePrice ) StartCoroutine(UpdateStatus(1));
					else 
					{
						StartCoroutine(UpdateStatus(0));
						PlayerPrefs.SetInt("life" , 1);
						
						UpdateMoney(lifePrice );
					}
				}
			}
		}
		else notOwn = MyString.STRING42;
		
		GUI.Label (new Rect (70, y+5, winPromptW-190 , totalH-20), MyString.STRING46 + notOwn + "\n" + MyString.STRING44+ ": " + lifePrice.ToString() + "\n" + MyString.STRING47);
	}
	
	
	/// <summary>
	/// Unlike the weapons, the "charger" key stores the level itself, with 0 meaning not owned. The
	/// first purchase costs 2000 and sets it to 1. Later upgrades go through the popup with
	/// popUpLevel = level + 1, also at 2000. The bonus text is 5% per level above 1, so level 3
	/// shows "+ 10% ".
	/// </summary>
	public virtual void DrawCharger(int y , int winPromptW)
	{
		GUI.Box( new Rect(0, y, winPromptW  , totalH-20), string.Empty);
		
		GUI.DrawTexture( new Rect(10 , y+10, 50,50) , charger);
		int startPrice = 2000;
		
		// This local hides the public chargerLevel field, so the field is not updated here.
		int chargerLevel = PlayerPrefs.GetInt("charger" , 0);
		
		string buttonText = MyString.STRING41;
		string notOwn = string.Empty;
		string addictional = string.Empty;
		if (chargerLevel > 0)
		{
			buttonText = MyString.STRING48;
			notOwn = MyString.STRING49 + chargerLevel.ToString();
			
			if (chargerLevel > 1) addictional = "+ " + ((chargerLevel -1) *5) + "% ";
		}
		
		if (chargerLevel < MAX_LEVEL)
		{
			Vector2 vec = GUI.skin.button.CalcSize(new GUIContent(buttonText));
			int width = (int) (vec.x * 1.2f );
			int height= (int) (vec.y* 2);
			if (GUI.Button (new Rect (winPromptW - width - 10, y+10, width, height), buttonText )  )
			{
				if (!isPopUp)
				{
					if (chargerLevel <= 0)
					{
						if (currentMoney < startPrice ) StartCoroutine(UpdateStatus(1));
						else 
						{
							StartCoroutine(UpdateStatus(0));
							PlayerPrefs.SetInt("charger" , 1);
							
							UpdateMoney(startPrice );
						}
					}
					else
					{
						
						popUpTexture = charger;
						popUpPrice = startPrice;
						popUpLevel = chargerLevel + 1;
						popUpText = MyString.STRING50;
						popUpPrefab = "charger";
						popUpMode = PopUpMode.Upgrade;
						
						isPopUp = true;
						
					}
				}
			}
		}
		
		GUI.Label (new Rect (70, y+5, winPromptW-190 , totalH-20), MyString.STRING52 + notOwn + "\n" + MyString.STRING53 + startPrice.ToString() + "\n" + MyString.STRING54 + MyString.STRING55 + addictional+ MyString.STRING56);
	}
	
	/// <summary>
	/// Once owned, the rocket's upgrade price is half its purchase price (1500 becomes 750). The
	/// damage text adds 25% per level above 1, so level 3 shows +50%.
	/// </summary>
	public virtual void DrawRocket(int y , int winPromptW)
	{
		GUI.Box( new Rect(0, y, winPromptW, totalH-20), string.Empty);
		
		GUI.DrawTexture( new Rect(10 , y+10, 50,50) , rocket);
		
		string buttonText = MyString.STRING41;
				
		string notOwn ;
		if (rocketLevel > 0) notOwn = MyString.STRING57 + rocketLevel.ToString();
		else notOwn = string.Empty;
		
		int startPrice = rocketPrice;
		
		string addictional = string.Empty;
		
		// When the rocket sits in either slot, the slot number is shown; otherwise an owned rocket
		// gets an equip button that opens the Switch popup with weapon id 2.
		if (weapon2 == 2) notOwn+= " (" + MyString.STRING63 + " - 2)";
		else if (weapon1 == 2) notOwn+= " (" + MyString.STRING63 + " - 1)";
		else if (rocketLevel > 0)
		{
			Vector2 equipSize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING82));
			int equipWidth = (int) (equipSize.x * 1.2f );
			int equipHeight= (int) (equipSize.y* 2);
			
			if (GUI.Button (new Rect (winPromptW - equipWidth - 10, y+equipHeight+30, equipWidth, equipHeight), MyString.STRING82 )  )
			{
				isPopUp = true;
				popUpMode = PopUpMode.Switch;
				popUpLevel = 2;
				popUpTexture = rocket;
			}
		}
		
		if (rocketLevel > 0)
		{
			buttonText = MyString.STRING48;
			startPrice /=2;
			if (rocketLevel > 1)
			{
				float deltaDef1 = 25 * (rocketLevel-1) ;
				addictional = "\n " + MyString.STRING58 + " +" + deltaDef1+ "%" ;
			}
		}

		GUI.Label (new Rect (70, y+10, winPromptW-190 , totalH-20), MyString.STRING59 + notOwn + "\n" + MyString.STRING53 + startPrice.ToString() + "\n" + MyString.STRING60 + "\n" + MyString.STRING61 + "\n" + MyString.STRING62 + addictional);
		
		// button check	
		if (rocketLevel < MAX_LEVEL)
		{
			Vector2 vec = GUI.skin.button.CalcSize(new GUIContent(buttonText));
			int width = (int) (vec.x * 1.2f );
			int height= (int) (vec.y* 2);
			
			if (GUI.Button (new Rect (winPromptW - width - 10, y+10, width, height), buttonText )  )
			{
				if (!isPopUp)
				{
					// The first purchase stores level 0 (displayed as 1) and equips the rocket to
					// slot 2 only if that slot is empty.
					if (rocketLevel <= 0)
					{
						if (currentMoney < rocketPrice ) StartCoroutine(UpdateStatus(1));
						else 
						{
							StartCoroutine(UpdateStatus(0));
							PlayerPrefs.SetInt("weapon_level_2" , 0);
							rocketLevel = 1;
							
							if (weapon2 == 0) 
							{
								PlayerPrefs.SetInt("weapon2",2);
								weapon2 = 2;
							}
							
							UpdateMoney(rocketPrice);
						}
					}
					else
					{
						popUpTexture = rocket;
						popUpPrice = startPrice;
						// Passes the current one-based level; stored as the new zero-based value,
						// it raises the displayed level by one. For example, at level 1 the popup
						// stores 1, and UpdateLevel then reads level 2.
						popUpLevel = rocketLevel;
						popUpText = "+25% " + MyString.STRING58;
						popUpPrefab = "weapon_level_2";
						popUpMode = PopUpMode.Upgrade;
						
						isPopUp = true;
					}
				}
			}
		}
	
	}
	
	
	/// <summary>
	/// The flame costs 2500 to buy and then 1000 per upgrade. The second stat falls from 20% by 2.5
	/// per level above 1, so level 3 shows "(20-5)%".
	/// </summary>
	public virtual void DrawFlame(int y , int winPromptW)
	{
		
		GUI.Box( new Rect(0, y, winPromptW, totalH-20), string.Empty);
		
		GUI.DrawTexture( new Rect(10 , y+10, 50,50) , flame);
		int startPrice = flamePrice;
		
		string notOwn ;
		if (flameLevel <= 0) notOwn = string.Empty;
		else notOwn = MyString.STRING49 + flameLevel.ToString();
		 
		string buttonText = MyString.STRING41;
		string def2Text = MyString.STRING61 + " 20%";
		
		// Same slot display and equip button as the rocket, using weapon id 3.
		if (weapon2 == 3) notOwn+= " (" + MyString.STRING63 + " - 2)";
		else if (weapon1 == 3) notOwn += " (" + MyString.STRING63 + "- 1)";
		else if (flameLevel > 0)
		{
			Vector2 equipSize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING82));
			int equipWidth = (int) (equipSize.x * 1.2f );
			int equipHeight= (int) (equipSize.y* 2);
			
			if (GUI.Button (new Rect (winPromptW - equipWidth - 10, y+equipHeight+30, equipWidth, equipHeight), MyString.STRING82 )  )
			{
				isPopUp = true;
				popUpMode = PopUpMode.Switch;
				popUpLevel = 3;
				popUpTexture = flame;
			}
		}
		
		
		if (flameLevel > 0 )
		{
			buttonText = MyString.STRING48;
			startPrice = 1000;
			if (flameLevel > 1)
			{
				float delta2 = 2.5f * (flameLevel -1) ;
				def2Text = MyString.STRING61 + " (20-" + delta2 + ")%" ; 
			}
		}
		
	
		GUI.Label (new Rect (70, y+10, winPromptW-190 , totalH-20), MyString.STRING64 + notOwn + "\n" + MyString.STRING53 + startPrice.ToString() + MyString.STRING60_1 + "\n" + def2Text + "/sec\n"+ MyString.STRING62 + ": 2%");
		
		
		// button check	
		if (flameLevel < MAX_LEVEL)
		{
			Vector2 vec = GUI.skin.button.CalcSize(new GUIContent(buttonText));
			int width = (int) (vec.x * 1.2f );
			int height= (int) (vec.y* 2);
			if (GUI.Button (new Rect (winPromptW - width - 10, y+10, width, height), buttonText )  )
			{
				if (!isPopUp)
				{
					if (flameLevel <= 0)
					{
						if (currentMoney < flamePrice ) StartCoroutine(UpdateStatus(1));
						else 
						{
							StartCoroutine(UpdateStatus(0));
							PlayerPrefs.SetInt("weapon_level_3" , 0);
							flameLevel = 1;
							
							// As with the rocket, buying equips the flame to slot 2 only when that
							// slot is empty.
							if (weapon2 == 0) 
							{
								PlayerPrefs.SetInt("weapon2",3);
								weapon2 = 3;
							}
							
							UpdateMoney(flamePrice);
						}
					}
					else
					{
						popUpTexture = flame;
						popUpPrice =  startPrice;
						popUpLevel = flameLevel;
						popUpText = "-2.5% " + MyString.STRING61;
						popUpPrefab = "weapon_level_3";
						popUpMode = PopUpMode.Upgrade;
						
						isPopUp = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// The laser has no buy branch, because Awake stores its level key and makes it weapon 1.
	/// Upgrades always cost half of laserPrice (500 by default), and each level above 1 adds 1.5%,
	/// so level 4 shows +4.5%.
	/// </summary>
	public virtual void DrawLaser(int y  , int winPromptW)
	{
		GUI.Box( new Rect(0, y, winPromptW, totalH-20), string.Empty);
		GUI.DrawTexture( new Rect(10 , y+10, 50,50) , laser);
		
		int startPrice = laserPrice / 2;
		
		string notOwn ;
		if (laserLevel > 0) notOwn = " " + MyString.STRING57+ " " + laserLevel.ToString() ;
		else notOwn = string.Empty;
		
		// The slot text reflects weapon1 and weapon2. The equip button that opens the Switch popup
		// with weapon id 1 is gated on rocketLevel.
		if (weapon2 == 1 ) notOwn+= " (" + MyString.STRING63 + " - 2)";
		else if (weapon1 == 1) notOwn += " (" + MyString.STRING63 + " - 1)";
		else if (rocketLevel > 0)
		{
			Vector2 equipSize = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING82));
			int equipWidth = (int) (equipSize.x * 1.2f );
			int equipHeight= (int) (equipSize.y* 2);
			
			if (GUI.Button (new Rect (winPromptW - equipWidth - 10, y + equipHeight + 30, equipWidth, equipHeight), MyString.STRING82 )  )
			{
				isPopUp = true;
				popUpMode = PopUpMode.Switch;
				popUpLevel = 1;
				popUpTexture = laser;
			}
		}
			
		string def1String = string.Empty;
		
		if (laserLevel > 1) 
		{
			float deltaDef1 = 1.5f * (laserLevel -1) ;
			def1String = "+" + deltaDef1 + "%";
		}
		GUI.Label (new Rect (70, y+10, winPromptW-190 , totalH-20), MyString.STRING65 + " " + notOwn +"\n" + MyString.STRING53 + startPrice.ToString() + "\n" + MyString.STRING60_2 + MyString.STRING61 + ": 20%\n" + MyString.STRING62 + ": 3%"+def1String);
	
		
		// button check
		if (laserLevel < MAX_LEVEL)
		{
			Vector2 vec = GUI.skin.button.CalcSize(new GUIContent(MyString.STRING48));
			int width = (int) (vec.x * 1.2f );
			int height= (int) (vec.y* 2);
			if (GUI.Button (new Rect ( winPromptW - width - 10, y+10, width, height), MyString.STRING48 ) ) 
			{
				if (!isPopUp)
				{
					popUpTexture = laser;
					popUpPrice =  startPrice;
					popUpLevel = laserLevel;
					popUpText = "+1.5% " + MyString.STRING62;
					popUpPrefab = "weapon_level_1";
					popUpMode = PopUpMode.Upgrade;
					
					isPopUp = true;
				}
			}
		}
	
	}
	
	/// <summary>
	/// Flashes the money text red and white five times at 0.2 s steps and leaves it white.
	/// </summary>
	public virtual IEnumerator MoneyAnimation()
	{
		yield return new WaitForSeconds(0.2f);
		money.material.color = Color.white;
		yield return new WaitForSeconds(0.2f);
		money.material.color = Color.red;
		yield return new WaitForSeconds(0.2f);
		money.material.color = Color.white;
		yield return new WaitForSeconds(0.2f);
		money.material.color = Color.red;
		yield return new WaitForSeconds(0.2f);
		money.material.color = Color.white;
		yield return new WaitForSeconds(0.2f);
		money.material.color = Color.red;
		yield return new WaitForSeconds(0.2f);
		money.material.color = Color.white;
		yield return new WaitForSeconds(0.2f);
		money.material.color = Color.red;
		yield return new WaitForSeconds(0.2f);
		money.material.color = Color.white;
		
	}
	
	/// <summary>
	/// Callers check that currentMoney is at least the price before calling; this method only
	/// subtracts, saves the new "score" and refreshes the label.
	/// </summary>
	public virtual void UpdateMoney( int price)
	{
		currentMoney -= price;
		PlayerPrefs.SetInt("score" , currentMoney);
		money.text = currentMoney.ToString();
		
		StartCoroutine(MoneyAnimation());
	}
	
	/// <summary>
	/// Fixed-pixel popup used on screens above 300 dpi. It is a 700x350 panel, 80 px taller when
	/// the player cannot afford the price so there is room for the red warning, and centred with a
	/// 10 px shift up and left.
	/// </summary>
	public virtual void PopUpHRes()
	{
		GUI.skin = skinPopUp;
		GUI.skin.font = bigFont;
		GUI.skin.button.font = bigFont;
		
		int width = 700;
		int height = 350;
		
		if (currentMoney < popUpPrice) height+= 80;
		
		float wp = Screen.width/2;
		float hp = Screen.height / 2;
		int widthd2 = width /2;
		int heightd2 = height /2;
		
		
		GUI.BeginGroup (new Rect (
		          wp - widthd2 -10,  // set to center
		          hp - heightd2 - 10, // set to center
		          width , 
		          height ));
		
		GUI.Box(new Rect(0, 0, width, height), string.Empty);
		
		switch(popUpMode)
		{
		
		case PopUpMode.Upgrade:
			GUI.DrawTexture(new Rect(10 , 10 , 160 , 160), popUpTexture);
			
			// Weapon popUpLevel values are zero-based stored levels, so 1 is added for display.
			// The charger's value is already the target level.
			int def = 1;
			if (popUpTexture == charger) def  = 0; 
			
			int levelVal = popUpLevel + def;
			
			GUI.Label(new Rect(10, 180 , 160, 80), MyString.STRING57 + " " + levelVal);
			
			if (GUI.Button (new Rect (170 + 30, 10, 430, 160), 
			                MyString.STRING48 + "!\n"+ MyString.STRING53 + popUpPrice.ToString() + "\n" +
			                popUpText)  )
			{
				// The popup closes after the buy click whether the purchase succeeded or not; the
				// flashing status text reports which.
				if (currentMoney < popUpPrice ) StartCoroutine(UpdateStatus(1));
                else 
                {
					StartCoroutine(UpdateStatus(0));
                    PlayerPrefs.SetInt(popUpPrefab , popUpLevel );
                    UpdateMoney(popUpPrice );
					UpdateLevel();
                }
				
				isPopUp = false;
				
			}
			
			else if (GUI.Button (new Rect (170 + 30, 200, 430, 80 ), MyString.STRING67) )
			{
				isPopUp = false;
			}
			
			if (currentMoney < popUpPrice)
			{
				// GUIStyle is a reference type, so this changes the skin's own label style; the
				// next line restores its color by copying the button's text color, so later labels
				// are not drawn red.
				GUIStyle st = GUI.skin.label;
				st.font = bigFont;
				st.normal.textColor = Color.red;
				GUI.Label(new Rect(10, 300 , 280, 40), MyString.STRING40 , st);
				GUI.skin.label.normal.textColor = GUI.skin.button.normal.textColor;
			}
			
		break;
		
		case PopUpMode.Switch:
			GUI.DrawTexture(new Rect(10 , 10 , 160 , 160), popUpTexture);
			GUI.Label(new Rect(10, 180 , 160, 80), "Set To:");
		
			
			
			if (GUI.Button (new Rect ( 170 + 50, 10, 200, 120), 
			                MyString.STRING68)  )
			{
				// In Switch mode, popUpLevel is the weapon id chosen in the Draw method, written
				// to the slot the player picks.
				PlayerPrefs.SetInt("weapon1" , popUpLevel);
				weapon1 = popUpLevel;
				
				isPopUp = false;
				
			}
			else if (GUI.Button (new Rect ( 170 + 270, 10, 200, 120), 
			                MyString.STRING69)  )
			{
				PlayerPrefs.SetInt("weapon2" , popUpLevel);
				weapon2 = popUpLevel;
				
				isPopUp = false;
				
			}
			else if (GUI.Button (new Rect ( 170 + 30, 180, 460, 120 ), MyString.STRING67) )
			{
				isPopUp = false;
			}
			
			
		break;
		}
		GUI.EndGroup ();
	}
	
	
	/// <summary>
	/// Popup sized to a third of the screen in each direction. subSize is the side of the square
	/// icon, leaving two font heights below it for the level label. On an 800x480 screen with
	/// fontHeight 20, the panel is 264x158 and subSize is 98.
	/// </summary>
	public virtual void PopUp()
	{
		GUI.skin = skinPopUp;
		
		int scaleSize = (int) (Screen.width *  0.33f);
		
		int width = scaleSize;
		int height = (int) (Screen.height *  0.33f);
		
		if (currentMoney < popUpPrice) height+= 40;
		
		float wp = Screen.width/2;
		float hp = Screen.height / 2;
		int widthd2 = width /2;
		int heightd2 = height /2;
		
		
		GUI.BeginGroup (new Rect (
		          wp - widthd2 -10,  // set to center
		          hp - heightd2 - 10, // set to center
		          width , 
		          height ));
		
		GUI.Box(new Rect(0, 0, width, height), string.Empty);
		
		
		int subSize = height - 20 - (fontHeight*2);
		
		int def;
		int levelVal;
		
		switch(popUpMode)
		{
		
		case PopUpMode.Upgrade:
			GUI.DrawTexture(new Rect(10 , 10 , subSize , subSize), popUpTexture);
			 def = 1;
			if (popUpTexture == charger) def  = 0; 
			
			 levelVal = popUpLevel + def;
			
			GUI.Label(new Rect(10, 10 +subSize, subSize, 2* fontHeight), MyString.STRING57 + " " + levelVal);
			
			if (GUI.Button (new Rect ( 20 + subSize, 10, width - 30 - subSize, subSize), 
			                MyString.STRING48 + "!\n"+ MyString.STRING53 + popUpPrice.ToString() + "\n" +
			                popUpText)  )
			{
				if (currentMoney < popUpPrice ) StartCoroutine(UpdateStatus(1));
                else 
                {
					StartCoroutine(UpdateStatus(0));
                    PlayerPrefs.SetInt(popUpPrefab , popUpLevel );
                    UpdateMoney(popUpPrice );
					UpdateLevel();
                }
				
				isPopUp = false;
				
			}
			
			else if (GUI.Button (new Rect ( 20 + subSize, 20 + subSize, width - 30 - subSize, height - subSize - 30 ), MyString.STRING67) )
			{
				isPopUp = false;
			}
			
			// The warning label sits at a fixed 160 px, while the panel itself grows by 40 px when
			// money is short.
			if (currentMoney < popUpPrice)
			{
				GUIStyle st = GUI.skin.label;
				st.normal.textColor = Color.red;
				GUI.Label(new Rect(10, 160 , 280, 20), MyString.STRING40 , st);
				GUI.skin.label.normal.textColor = GUI.skin.button.normal.textColor;
			}
			
		break;
		
		case PopUpMode.Switch:
			GUI.DrawTexture(new Rect(10 , 10 , subSize, subSize), popUpTexture);
			GUI.Label(new Rect(10, subSize+ 10 + fontHeight  , subSize, fontHeight), "Set To:");
		
			// Splits the area right of the icon into two slot buttons side by side and a
			// full-width cancel row beneath. With the 264x158 example, each slot button is 63x64.
			int h1 = (height -30) / 2;
			int w1 = width - subSize- 30;
			int x1 = 20 + subSize;
			w1 = (w1-10) /2;
			if (GUI.Button (new Rect ( x1, 10, w1, h1), 
			                MyString.STRING68)  )
			{
				PlayerPrefs.SetInt("weapon1" , popUpLevel);
				weapon1 = popUpLevel;
				
				isPopUp = false;
				
			}
			else if (GUI.Button (new Rect ( 10+x1+w1, 10, w1, h1), 
			                MyString.STRING69)  )
			{
				PlayerPrefs.SetInt("weapon2" , popUpLevel);
				weapon2 = popUpLevel;
				
				isPopUp = false;
				
			}
			else if (GUI.Button (new Rect ( x1, 20 + h1, w1*2 +10, h1), MyString.STRING67) )
			{
				isPopUp = false;
			}
			
			
		break;
		}
		GUI.EndGroup ();
	}
	
	
	/// <summary>
	/// Draws the selected tab inside a group whose top sits fontHeight*8 below the screen top,
	/// which leaves room for the icon row. h1 is the visible height and delta is how much the
	/// content overflows it. When content overflows, scrollY is clamped to 0..delta and 45 px is
	/// taken from the panel width for the scrollbar. The popup is drawn after EndGroup, so it uses
	/// screen coordinates and stays on top.
	/// </summary>
	public virtual void OnGUI()
	{
		
		GUI.skin = skin;
		
		int winPromptH = 0;
		int w = Screen.width - 30;
		
		int h1 = Screen.height - (fontHeight*8)  - winPromptH;
		int extraH = 0;
		
		int delta = totalH - h1;
		
		if (delta > 0)
		{
			extraH = 45;
			if (scrollY > delta) scrollY = delta;
			else if (scrollY < 0)scrollY = 0;
		}
		
		
		
		Rect container =  new Rect ( 15, (fontHeight*8) + winPromptH , w , totalH);
		GUI.BeginGroup (container );
		
		scrollPosition = GUI.BeginScrollView( new Rect( 0, 0, w, h1), scrollPosition,
		                                   	new Rect( 0, 0, w, totalH)); 
		
		
		// The drag-driven offset is applied only while dragging; otherwise the scroll view keeps
		// its own scrollPosition.
		if (isScrolling) GUI.ScrollTo (new Rect (0,scrollY, w, h1) );
		
		
		int y = 0;
		
		w -= extraH;
		if (index == 0)
		{
			DrawLaser(y, w);
		}
		else if(index == 1)
		{
			DrawRocket(y, w);
		}
		
		else if(index == 2)
		{
			DrawFlame(y,  w);
		}
		
		else if(index == 3)
		{
			DrawLife(y, w);
		}
		
		else if(index == 4)
		{
			DrawJet(y, w);
		}
		
		else if(index == 5)
		{
			DrawCharger(y,w);
		}
		
		
		
		GUI.EndScrollView ();
		
		// Fade images mark hidden content. The top one appears once scrolled down, the bottom one
		// while more content lies below, each a fifth of the visible height and capped at 100 px.
		int heightextra = h1 / 5;
		if (heightextra > 100) heightextra = 100;
		
		
		if (scrollPosition.y > 0)
			GUI.DrawTexture (new Rect (
				0, 
				0, 
				w,
				heightextra), scrollTop );
		
		if (scrollPosition.y < totalH-h1) 
			GUI.DrawTexture (new Rect (
				0, 
				h1 - heightextra, 
				w,
				heightextra), scrollBottom);
		

		
		GUI.EndGroup ();
		
		if (isPopUp) 
		{
			// High-density screens get the fixed-pixel layout and others the screen-proportional
			// one.
			if (Screen.dpi > 300) PopUpHRes();
			else PopUp();
		}
		
	}
	
	
	#region Warning method signature
	public virtual void Main ()
	{
	}
	#endregion
}
