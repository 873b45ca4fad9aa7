/*
 * Pause overlay that stops game time and offers four GUITexture buttons: resume, load the "world"
 * scene, reload the current scene, or open a popup that reassigns the two weapon slots saved in
 * PlayerPrefs. Awake reads the saved weapon levels and slot choices and, above 300 dpi, enlarges
 * fonts, labels and button rectangles. Start finds the WeaponSwitcher and PlayerShootControl that
 * the selection popups update after a slot changes. Update keeps Time.timeScale at 0 and handles
 * button clicks while no popup is open, and OnGUI draws the popup page chosen by popUpStep in a
 * large or small layout. MainCameraScript.POINTER_CONSUMED is raised in Awake and cleared in
 * OnDestroy.
 */
using System;
using UnityEngine;

[Serializable]
public class PausePage : MonoBehaviour
{
	public GUITexture resume;

	public GUITexture menu;

	public GUITexture restart;

	public GUITexture weapon;

	/// <summary>
	/// Starts true. While it is set, Update writes Time.timeScale = 0 every frame, so each resuming
	/// branch clears it before setting timeScale back to 1.
	/// </summary>
	private bool isPaused;

	public Texture textClicked;

	/// <summary>
	/// While true, Update ignores clicks on the four buttons and OnGUI draws the weapon popup
	/// instead.
	/// </summary>
	private bool isPopUp;

	public Texture energyBad;

	public GUISkin skinPopUp;

	public Texture laser;

	public Texture rocket;

	public Texture flame;

	public GUIText textResume;

	public GUIText textWeapon;

	public GUIText textRestart;

	public GUIText textMainMenu;

	/// <summary>
	/// 0 shows the slot summary; 1 or 2 names the slot being replaced, is appended to the selection
	/// title, and decides whether weapon1 or weapon2 is written.
	/// </summary>
	private int popUpStep;

	/// <summary>
	/// Saved level plus one, so a missing key (default -1) gives 0, which the selection popups
	/// treat as unavailable (level &lt;= 0); a stored 0 gives 1 and makes the weapon selectable.
	/// </summary>
	private int laserLevel;

	private int rocketLevel;

	private int flameLevel;

	/// <summary>
	/// Weapon ids match getIcon: 2 is rocket, 3 is flame, anything else draws the laser icon. Slot
	/// 1 defaults to 1; slot 2 defaults to 0, and while it is 0 the summary popup offers no button
	/// for slot 2.
	/// </summary>
	private int weapon1;

	private int weapon2;

	public WeaponSwitcher switchWeapon;

	public PlayerShootControl playerShootControl;

	public Font bigFont;

	public PausePage()
	{
		this.isPaused = true;
	}

	public virtual void Awake()
	{
		this.isPaused = true;
		MainCameraScript.POINTER_CONSUMED = true;
		this.isPopUp = false;
		this.laserLevel = PlayerPrefs.GetInt("weapon_level_1", -1) + 1;
		this.rocketLevel = PlayerPrefs.GetInt("weapon_level_2", -1) + 1;
		this.flameLevel = PlayerPrefs.GetInt("weapon_level_3", -1) + 1;
		this.weapon1 = PlayerPrefs.GetInt("weapon1", 1);
		this.weapon2 = PlayerPrefs.GetInt("weapon2", 0);
		this.textMainMenu.text = MyString.STRING105;
		this.textRestart.text = MyString.STRING103;
		this.textResume.text = MyString.STRING104;
		this.textWeapon.text = MyString.STRING102_1;
		// At or below 300 dpi the inspector layout is kept unchanged; above it, the larger font
		// and the enlarged geometry below are applied.
		if (Screen.dpi <= 300)
		{
			return;
		}
		this.skinPopUp.font = this.bigFont;
		this.skinPopUp.button.font = this.bigFont;
		this.skinPopUp.label.font = this.bigFont;
		this.textResume.font = this.bigFont;
		this.textWeapon.font = this.bigFont;
		this.textMainMenu.font = this.bigFont;
		this.textRestart.font = this.bigFont;
		// Labels spread outward: main menu and restart move 50 px left and weapon and resume 50 px
		// right; main menu and weapon move down 25 px, restart and resume up 25 px.
		Vector2 pixelOffset = this.textMainMenu.pixelOffset;
		pixelOffset.x -= 50f;
		this.textMainMenu.pixelOffset = pixelOffset;
		pixelOffset = this.textRestart.pixelOffset;
		pixelOffset.x -= 50f;
		this.textRestart.pixelOffset = pixelOffset;
		pixelOffset = this.textWeapon.pixelOffset;
		pixelOffset.x += 50f;
		this.textWeapon.pixelOffset = pixelOffset;
		pixelOffset = this.textResume.pixelOffset;
		pixelOffset.x += 50f;
		this.textResume.pixelOffset = pixelOffset;
		pixelOffset = this.textMainMenu.pixelOffset;
		pixelOffset.y -= 25f;
		this.textMainMenu.pixelOffset = pixelOffset;
		pixelOffset = this.textWeapon.pixelOffset;
		pixelOffset.y -= 25f;
		this.textWeapon.pixelOffset = pixelOffset;
		pixelOffset = this.textRestart.pixelOffset;
		pixelOffset.y += 25f;
		this.textRestart.pixelOffset = pixelOffset;
		pixelOffset = this.textResume.pixelOffset;
		pixelOffset.y += 25f;
		this.textResume.pixelOffset = pixelOffset;
		// Menu and restart widen by 100 and shift x by -100, so x + width stays fixed and they
		// grow leftward; resume and weapon widen without moving x, so they grow rightward.
		Rect pixelInset = this.menu.pixelInset;
		pixelInset.width += 100f;
		this.menu.pixelInset = pixelInset;
		pixelInset = this.menu.pixelInset;
		pixelInset.x -= 100f;
		this.menu.pixelInset = pixelInset;
		pixelInset = this.restart.pixelInset;
		pixelInset.width += 100f;
		this.restart.pixelInset = pixelInset;
		pixelInset = this.restart.pixelInset;
		pixelInset.x -= 100f;
		this.restart.pixelInset = pixelInset;
		pixelInset = this.resume.pixelInset;
		pixelInset.width += 100f;
		this.resume.pixelInset = pixelInset;
		pixelInset = this.weapon.pixelInset;
		pixelInset.width += 100f;
		this.weapon.pixelInset = pixelInset;
		// All four buttons gain 50 in height; menu and weapon also move y down by 50, keeping
		// their y + height edge in place, while restart and resume grow from their existing y.
		pixelInset = this.menu.pixelInset;
		pixelInset.height += 50f;
		this.menu.pixelInset = pixelInset;
		pixelInset = this.menu.pixelInset;
		pixelInset.y -= 50f;
		this.menu.pixelInset = pixelInset;
		pixelInset = this.weapon.pixelInset;
		pixelInset.height += 50f;
		this.weapon.pixelInset = pixelInset;
		pixelInset = this.weapon.pixelInset;
		pixelInset.y -= 50f;
		this.weapon.pixelInset = pixelInset;
		pixelInset = this.restart.pixelInset;
		pixelInset.height += 50f;
		this.restart.pixelInset = pixelInset;
		pixelInset = this.resume.pixelInset;
		pixelInset.height += 50f;
		this.resume.pixelInset = pixelInset;
		// This object's own GUITexture grows 200 wide with x moved -100 and 100 high with y moved
		// -50, so it expands evenly around its original centre.
		pixelInset = this.guiTexture.pixelInset;
		pixelInset.width += 200f;
		this.guiTexture.pixelInset = pixelInset;
		pixelInset = this.guiTexture.pixelInset;
		pixelInset.x -= 100f;
		this.guiTexture.pixelInset = pixelInset;
		pixelInset = this.guiTexture.pixelInset;
		pixelInset.height += 100f;
		this.guiTexture.pixelInset = pixelInset;
		pixelInset = this.guiTexture.pixelInset;
		pixelInset.y -= 50f;
		this.guiTexture.pixelInset = pixelInset;
	}

	public virtual void Start()
	{
		// Both objects must exist in the scene: the selection popups dereference switchWeapon and
		// playerShootControl as soon as a weapon is picked.
		this.switchWeapon = (WeaponSwitcher)GameObject.Find("Switch Weapon").GetComponent("WeaponSwitcher");
		this.playerShootControl = (PlayerShootControl)GameObject.FindWithTag("Player").GetComponent("PlayerShootControl");
	}

	public virtual void OnDestroy()
	{
		// Runs when resume destroys this object, handing pointer input back after the overlay
		// closes.
		MainCameraScript.POINTER_CONSUMED = false;
	}

	public virtual void Update()
	{
		if (this.isPaused)
		{
			Time.timeScale = 0f;
		}
		// Only the frame the left button goes down counts, and the checks run in order resume,
		// menu, restart, weapon, so at most one action fires per click.
		if (!this.isPopUp && Input.GetMouseButtonDown(0))
		{
			if (this.resume.HitTest(Input.mousePosition))
			{
				// Destroying the game object both hides the overlay and triggers OnDestroy, which
				// clears POINTER_CONSUMED.
				this.resume.texture = this.textClicked;
				this.isPaused = false;
				Time.timeScale = 1f;
				UnityEngine.Object.Destroy(this.gameObject);
			}
			else if (this.menu.HitTest(Input.mousePosition))
			{
				// The flag is cleared here directly because the scene load follows.
				// MainCameraScript.start is reset only if an object tagged MainCamera is found.
				MainCameraScript.POINTER_CONSUMED = false;
				this.menu.texture = this.textClicked;
				this.isPaused = false;
				Time.timeScale = 1f;
				GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
				if (mainCamera != null)
				{
					MainCameraScript mainCameraScript = (MainCameraScript)mainCamera.GetComponent("MainCameraScript");
					mainCameraScript.start = false;
				}
				Application.LoadLevel("world");
			}
			else if (this.restart.HitTest(Input.mousePosition))
			{
				// Time.timeScale is global and survives a scene load, so it is restored before
				// reloading the current level index.
				this.isPaused = false;
				Time.timeScale = 1f;
				Application.LoadLevel(Application.loadedLevel);
			}
			else if (this.weapon.HitTest(Input.mousePosition))
			{
				// The popup always opens on the summary page, whatever step was showing when it
				// was last closed.
				this.popUpStep = 0;
				this.isPopUp = true;
			}
		}
	}

	/// <summary>
	/// Large summary popup: a 600x450 group centred on screen showing both slot icons, buttons to
	/// change slot 1 or slot 2, and a close button. The buttons form an else-if chain, so one event
	/// triggers at most one of them, and the slot-2 button is drawn only when weapon2 is not 0.
	/// </summary>
	public virtual void popUpHRes0()
	{
		GUI.skin = this.skinPopUp;
		int width = 600;
		int height = 450;
		GUI.BeginGroup(new Rect(Screen.width / 2f - width / 2f, Screen.height / 2f - height / 2f, width, height));
		GUI.Box(new Rect(0f, 0f, width, height), string.Empty);
		GUI.Label(new Rect(8f, 8f, 120f, 33f), MyString.STRING68);
		GUI.DrawTexture(new Rect(10f, 60f, 120f, 120f), this.getIcon(this.weapon1));
		GUI.Label(new Rect(8f, 162f, 120f, 33f), MyString.STRING69);
		GUI.DrawTexture(new Rect(10f, 220f, 120f, 120f), this.getIcon(this.weapon2));
		GUI.Label(new Rect(10f, 350f, 560f, 80f), MyString.STRING76);
		if (this.weapon2 != 0)
		{
			if (GUI.Button(new Rect(140f, 60f, 180f, 120f), MyString.STRING77))
			{
				this.popUpStep = 1;
			}
			else if (GUI.Button(new Rect(140f, 220f, 180f, 120f), MyString.STRING78))
			{
				this.popUpStep = 2;
			}
			else if (GUI.Button(new Rect(350f, 60f, 220f, 260f), MyString.STRING67))
			{
				this.isPopUp = false;
			}
		}
		else if (GUI.Button(new Rect(140f, 60f, 180f, 120f), MyString.STRING77))
		{
			this.popUpStep = 1;
		}
		else if (GUI.Button(new Rect(350f, 60f, 220f, 260f), MyString.STRING67))
		{
			this.isPopUp = false;
		}
		GUI.EndGroup();
	}

	/// <summary>
	/// Same summary logic as popUpHRes0 at half scale (300x240 group, 60 px icons); changes to one
	/// should be mirrored in the other.
	/// </summary>
	public virtual void popUp0()
	{
		GUI.skin = this.skinPopUp;
		int width = 300;
		int height = 240;
		GUI.BeginGroup(new Rect(Screen.width / 2f - width / 2f, Screen.height / 2f - height / 2f, width, height));
		GUI.Box(new Rect(0f, 0f, width, height), string.Empty);
		GUI.Label(new Rect(10f, 10f, 60f, 20f), MyString.STRING68);
		GUI.DrawTexture(new Rect(10f, 30f, 60f, 60f), this.getIcon(this.weapon1));
		GUI.Label(new Rect(10f, 100f, 60f, 20f), MyString.STRING69);
		GUI.DrawTexture(new Rect(10f, 120f, 60f, 60f), this.getIcon(this.weapon2));
		GUI.Label(new Rect(10f, 190f, 280f, 40f), MyString.STRING76);
		if (this.weapon2 != 0)
		{
			if (GUI.Button(new Rect(80f, 30f, 90f, 60f), MyString.STRING77))
			{
				this.popUpStep = 1;
			}
			else if (GUI.Button(new Rect(80f, 120f, 90f, 60f), MyString.STRING78))
			{
				this.popUpStep = 2;
			}
			else if (GUI.Button(new Rect(180f, 30f, 110f, 150f), MyString.STRING67))
			{
				this.isPopUp = false;
			}
		}
		else if (GUI.Button(new Rect(80f, 30f, 90f, 60f), MyString.STRING77))
		{
			this.popUpStep = 1;
		}
		else if (GUI.Button(new Rect(180f, 30f, 110f, 150f), MyString.STRING67))
		{
			this.isPopUp = false;
		}
		GUI.EndGroup();
	}

	/// <summary>
	/// Laser is the fallback, so ids 0 and 1, and any id other than 2 or 3, all return the laser
	/// texture.
	/// </summary>
	public virtual Texture getIcon(int weapon)
	{
		Texture texture = this.laser;
		switch (weapon)
		{
		case 2:
			texture = this.rocket;
			break;
		case 3:
			texture = this.flame;
			break;
		}
		return texture;
	}

	/// <summary>
	/// Large selection popup for slot popUpStep. Each weapon column shows a label when its level is
	/// 0 or less, or when it already sits in slot 1 or slot 2, and only otherwise a pick button, so
	/// one weapon cannot fill both slots. The wide button returns to the summary page without
	/// closing the popup.
	/// </summary>
	public virtual void popUpHRes1_2()
	{
		GUI.skin = this.skinPopUp;
		int width = 600;
		int height = 440;
		GUI.BeginGroup(new Rect(Screen.width / 2f - width / 2f, Screen.height / 2f - height / 2f, width, height));
		GUI.Box(new Rect(0f, 0f, width, height), string.Empty);
		GUI.Label(new Rect(10f, 5f, width - 20, 40f), MyString.STRING69_1 + this.popUpStep);
		GUI.DrawTexture(new Rect(20f, 60f, 120f, 120f), this.laser);
		GUI.DrawTexture(new Rect(240f, 60f, 120f, 120f), this.rocket);
		GUI.DrawTexture(new Rect(440f, 60f, 120f, 120f), this.flame);
		if (GUI.Button(new Rect(20f, 360f, 580f, 60f), MyString.STRING67))
		{
			this.popUpStep = 0;
		}
		// -1 means nothing was picked during this GUI pass.
		int chosenWeapon = -1;
		Rect rect = new Rect(10f, 200f, 160f, 120f);
		if (this.laserLevel <= 0)
		{
			GUI.Label(rect, MyString.STRING79);
		}
		else if (this.weapon1 == 1)
		{
			GUI.Label(rect, MyString.STRING80);
		}
		else if (this.weapon2 == 1)
		{
			GUI.Label(rect, MyString.STRING81);
		}
		else if (GUI.Button(rect, MyString.STRING82))
		{
			this.isPopUp = false;
			chosenWeapon = 1;
		}
		rect = new Rect(220f, 200f, 160f, 120f);
		if (this.rocketLevel <= 0)
		{
			GUI.Label(rect, MyString.STRING79);
		}
		else if (this.weapon1 == 2)
		{
			GUI.Label(rect, MyString.STRING80);
		}
		else if (this.weapon2 == 2)
		{
			GUI.Label(rect, MyString.STRING81);
		}
		else if (GUI.Button(rect, MyString.STRING82))
		{
			this.isPopUp = false;
			chosenWeapon = 2;
		}
		rect = new Rect(420f, 200f, 160f, 120f);
		if (this.flameLevel <= 0)
		{
			GUI.Label(rect, MyString.STRING79);
		}
		else if (this.weapon1 == 3)
		{
			GUI.Label(rect, MyString.STRING80);
		}
		else if (this.weapon2 == 3)
		{
			GUI.Label(rect, MyString.STRING81);
		}
		else if (GUI.Button(rect, MyString.STRING82))
		{
			this.isPopUp = false;
			chosenWeapon = 3;
		}
		// Step 1 stores the pick as weapon1, any other step as weapon2, both in PlayerPrefs and in
		// the field, before loadWeapons reloads the switcher.
		if (chosenWeapon != -1)
		{
			if (this.popUpStep == 1)
			{
				PlayerPrefs.SetInt("weapon1", chosenWeapon);
				this.weapon1 = chosenWeapon;
			}
			else
			{
				PlayerPrefs.SetInt("weapon2", chosenWeapon);
				this.weapon2 = chosenWeapon;
			}
			this.switchWeapon.loadWeapons();
			// weaponIndex is zero-based and popUpStep one-based, so index 0 matches step 1. If the
			// changed slot is the active one, its energy is emptied and the weapon reloaded, and
			// flame also swaps the energy bar to energyBad. Otherwise energy2 is emptied and
			// energyTex collapses to zero width.
			if (this.popUpStep == this.switchWeapon.weaponIndex + 1)
			{
				this.switchWeapon.energy.current = 0;
				this.switchWeapon.reloadActiveWeapon();
				if (chosenWeapon == 3)
				{
					this.playerShootControl.texEnergyBar.texture = this.energyBad;
				}
			}
			else
			{
				this.switchWeapon.energy2.current = 0;
				Rect pixelInset = this.switchWeapon.energyTex.pixelInset;
				pixelInset.width = 0f;
				this.switchWeapon.energyTex.pixelInset = pixelInset;
			}
		}
		// Closes the group opened at the top; every exit path reaches this line.
		GUI.EndGroup();
	}

	/// <summary>
	/// Same selection logic as popUpHRes1_2 in a 300x220 group with 60 px icons and 80x60 cells;
	/// changes to one should be mirrored in the other.
	/// </summary>
	public virtual void popUp1_2()
	{
		GUI.skin = this.skinPopUp;
		int width = 300;
		int height = 220;
		GUI.BeginGroup(new Rect(Screen.width / 2f - width / 2f, Screen.height / 2f - height / 2f, width, height));
		GUI.Box(new Rect(0f, 0f, width, height), string.Empty);
		GUI.Label(new Rect(10f, 5f, width - 20, 20f), MyString.STRING69_1 + this.popUpStep);
		GUI.DrawTexture(new Rect(20f, 30f, 60f, 60f), this.laser);
		GUI.DrawTexture(new Rect(120f, 30f, 60f, 60f), this.rocket);
		GUI.DrawTexture(new Rect(220f, 30f, 60f, 60f), this.flame);
		if (GUI.Button(new Rect(20f, 170f, 260f, 30f), MyString.STRING67))
		{
			this.popUpStep = 0;
		}
		int chosenWeapon = -1;
		Rect rect = new Rect(10f, 100f, 80f, 60f);
		if (this.laserLevel <= 0)
		{
			GUI.Label(rect, MyString.STRING79);
		}
		else if (this.weapon1 == 1)
		{
			GUI.Label(rect, MyString.STRING80);
		}
		else if (this.weapon2 == 1)
		{
			GUI.Label(rect, MyString.STRING81);
		}
		else if (GUI.Button(rect, MyString.STRING82))
		{
			this.isPopUp = false;
			chosenWeapon = 1;
		}
		rect = new Rect(110f, 100f, 80f, 60f);
		if (this.rocketLevel <= 0)
		{
			GUI.Label(rect, MyString.STRING79);
		}
		else if (this.weapon1 == 2)
		{
			GUI.Label(rect, MyString.STRING80);
		}
		else if (this.weapon2 == 2)
		{
			GUI.Label(rect, MyString.STRING81);
		}
		else if (GUI.Button(rect, MyString.STRING82))
		{
			this.isPopUp = false;
			chosenWeapon = 2;
		}
		rect = new Rect(210f, 100f, 80f, 60f);
		if (this.flameLevel <= 0)
		{
			GUI.Label(rect, MyString.STRING79);
		}
		else if (this.weapon1 == 3)
		{
			GUI.Label(rect, MyString.STRING80);
		}
		else if (this.weapon2 == 3)
		{
			GUI.Label(rect, MyString.STRING81);
		}
		else if (GUI.Button(rect, MyString.STRING82))
		{
			this.isPopUp = false;
			chosenWeapon = 3;
		}
		if (chosenWeapon != -1)
		{
			if (this.popUpStep == 1)
			{
				PlayerPrefs.SetInt("weapon1", chosenWeapon);
				this.weapon1 = chosenWeapon;
			}
			else
			{
				PlayerPrefs.SetInt("weapon2", chosenWeapon);
				this.weapon2 = chosenWeapon;
			}
			this.switchWeapon.loadWeapons();
			if (this.popUpStep == this.switchWeapon.weaponIndex + 1)
			{
				this.switchWeapon.energy.current = 0;
				this.switchWeapon.reloadActiveWeapon();
				if (chosenWeapon == 3)
				{
					this.playerShootControl.texEnergyBar.texture = this.energyBad;
				}
			}
			else
			{
				this.switchWeapon.energy2.current = 0;
				Rect pixelInset = this.switchWeapon.energyTex.pixelInset;
				pixelInset.width = 0f;
				this.switchWeapon.energyTex.pixelInset = pixelInset;
			}
		}
		GUI.EndGroup();
	}

	/// <summary>
	/// The layout is picked on every GUI pass by comparing my.DP2PIX(Screen.dpi) with 300. A
	/// popUpStep other than 0, 1 or 2 draws nothing and leaves the popup open.
	/// </summary>
	public virtual void OnGUI()
	{
		if (this.isPopUp)
		{
			switch (this.popUpStep)
			{
			case 0:
				if (my.DP2PIX(Screen.dpi) > 300)
				{
					this.popUpHRes0();
				}
				else
				{
					this.popUp0();
				}
				break;
			case 1:
			case 2:
				if (my.DP2PIX(Screen.dpi) > 300)
				{
					this.popUpHRes1_2();
				}
				else
				{
					this.popUp1_2();
				}
				break;
			}
		}
	}
}
