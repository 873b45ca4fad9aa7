using System;
using UnityEngine;

[Serializable]
public class PausePage : MonoBehaviour
{
	public GUITexture resume;

	public GUITexture menu;

	public GUITexture restart;

	public GUITexture weapon;

	private bool isPaused;

	public Texture textClicked;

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

	private int popUpStep;

	private int laserLevel;

	private int rocketLevel;

	private int flameLevel;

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
		float num = this.textMainMenu.pixelOffset.x - 50f;
		Vector2 vector = this.textMainMenu.pixelOffset;
		vector.x = num;
		this.textMainMenu.pixelOffset = vector;
		float num2 = this.textRestart.pixelOffset.x - 50f;
		Vector2 pixelOffset = this.textRestart.pixelOffset;
		pixelOffset.x = num2;
		this.textRestart.pixelOffset = pixelOffset;
		float num3 = this.textWeapon.pixelOffset.x + 50f;
		Vector2 pixelOffset2 = this.textWeapon.pixelOffset;
		pixelOffset2.x = num3;
		this.textWeapon.pixelOffset = pixelOffset2;
		float num4 = this.textResume.pixelOffset.x + 50f;
		Vector2 pixelOffset3 = this.textResume.pixelOffset;
		pixelOffset3.x = num4;
		this.textResume.pixelOffset = pixelOffset3;
		float num5 = this.textMainMenu.pixelOffset.y - 25f;
		Vector2 pixelOffset4 = this.textMainMenu.pixelOffset;
		pixelOffset4.y = num5;
		this.textMainMenu.pixelOffset = pixelOffset4;
		float num6 = this.textWeapon.pixelOffset.y - 25f;
		Vector2 pixelOffset5 = this.textWeapon.pixelOffset;
		pixelOffset5.y = num6;
		this.textWeapon.pixelOffset = pixelOffset5;
		float num7 = this.textRestart.pixelOffset.y + 25f;
		Vector2 pixelOffset6 = this.textRestart.pixelOffset;
		pixelOffset6.y = num7;
		this.textRestart.pixelOffset = pixelOffset6;
		float num8 = this.textResume.pixelOffset.y + 25f;
		Vector2 pixelOffset7 = this.textResume.pixelOffset;
		pixelOffset7.y = num8;
		this.textResume.pixelOffset = pixelOffset7;
		float num9 = this.menu.pixelInset.width + 100f;
		Rect pixelInset = this.menu.pixelInset;
		pixelInset.width = num9;
		this.menu.pixelInset = pixelInset;
		float num10 = this.menu.pixelInset.x - 100f;
		Rect pixelInset2 = this.menu.pixelInset;
		pixelInset2.x = num10;
		this.menu.pixelInset = pixelInset2;
		float num11 = this.restart.pixelInset.width + 100f;
		Rect pixelInset3 = this.restart.pixelInset;
		pixelInset3.width = num11;
		this.restart.pixelInset = pixelInset3;
		float num12 = this.restart.pixelInset.x - 100f;
		Rect pixelInset4 = this.restart.pixelInset;
		pixelInset4.x = num12;
		this.restart.pixelInset = pixelInset4;
		float num13 = this.resume.pixelInset.width + 100f;
		Rect pixelInset5 = this.resume.pixelInset;
		pixelInset5.width = num13;
		this.resume.pixelInset = pixelInset5;
		float num14 = this.weapon.pixelInset.width + 100f;
		Rect pixelInset6 = this.weapon.pixelInset;
		pixelInset6.width = num14;
		this.weapon.pixelInset = pixelInset6;
		float num15 = this.menu.pixelInset.height + 50f;
		Rect pixelInset7 = this.menu.pixelInset;
		pixelInset7.height = num15;
		this.menu.pixelInset = pixelInset7;
		float num16 = this.menu.pixelInset.y - 50f;
		Rect pixelInset8 = this.menu.pixelInset;
		pixelInset8.y = num16;
		this.menu.pixelInset = pixelInset8;
		float num17 = this.weapon.pixelInset.height + 50f;
		Rect pixelInset9 = this.weapon.pixelInset;
		pixelInset9.height = num17;
		this.weapon.pixelInset = pixelInset9;
		float num18 = this.weapon.pixelInset.y - 50f;
		Rect pixelInset10 = this.weapon.pixelInset;
		pixelInset10.y = num18;
		this.weapon.pixelInset = pixelInset10;
		float num19 = this.restart.pixelInset.height + 50f;
		Rect pixelInset11 = this.restart.pixelInset;
		pixelInset11.height = num19;
		this.restart.pixelInset = pixelInset11;
		float num20 = this.resume.pixelInset.height + 50f;
		Rect pixelInset12 = this.resume.pixelInset;
		pixelInset12.height = num20;
		this.resume.pixelInset = pixelInset12;
		float num21 = this.guiTexture.pixelInset.width + 200f;
		Rect pixelInset13 = this.guiTexture.pixelInset;
		pixelInset13.width = num21;
		this.guiTexture.pixelInset = pixelInset13;
		float num22 = this.guiTexture.pixelInset.x - 100f;
		Rect pixelInset14 = this.guiTexture.pixelInset;
		pixelInset14.x = num22;
		this.guiTexture.pixelInset = pixelInset14;
		float num23 = this.guiTexture.pixelInset.height + 100f;
		Rect pixelInset15 = this.guiTexture.pixelInset;
		pixelInset15.height = num23;
		this.guiTexture.pixelInset = pixelInset15;
		float num24 = this.guiTexture.pixelInset.y - 50f;
		Rect pixelInset16 = this.guiTexture.pixelInset;
		pixelInset16.y = num24;
		this.guiTexture.pixelInset = pixelInset16;
	}

	public virtual void Start()
	{
		GameObject gameObject = GameObject.Find("Switch Weapon");
		this.switchWeapon = (WeaponSwitcher)gameObject.GetComponent("WeaponSwitcher");
		GameObject gameObject2 = GameObject.FindWithTag("Player");
		this.playerShootControl = (PlayerShootControl)gameObject2.GetComponent("PlayerShootControl");
	}

	public virtual void OnDestroy()
	{
		MainCameraScript.POINTER_CONSUMED = false;
	}

	public virtual void Update()
	{
		if (this.isPaused)
		{
			Time.timeScale = 0f;
		}
		if (!this.isPopUp && Input.GetMouseButtonDown(0))
		{
			if (this.resume.HitTest(Input.mousePosition))
			{
				this.resume.texture = this.textClicked;
				this.isPaused = false;
				Time.timeScale = 1f;
				UnityEngine.Object.Destroy(this.gameObject);
			}
			else if (this.menu.HitTest(Input.mousePosition))
			{
				MainCameraScript.POINTER_CONSUMED = false;
				this.menu.texture = this.textClicked;
				this.isPaused = false;
				Time.timeScale = 1f;
				GameObject gameObject = GameObject.FindGameObjectWithTag("MainCamera");
				if (gameObject != null)
				{
					MainCameraScript mainCameraScript = (MainCameraScript)gameObject.GetComponent("MainCameraScript");
					mainCameraScript.start = false;
				}
				Application.LoadLevel("world");
			}
			else if (this.restart.HitTest(Input.mousePosition))
			{
				this.isPaused = false;
				Time.timeScale = 1f;
				Application.LoadLevel(Application.loadedLevel);
			}
			else if (this.weapon.HitTest(Input.mousePosition))
			{
				this.popUpStep = 0;
				this.isPopUp = true;
			}
		}
	}

	public virtual void popUpHRes0()
	{
		GUI.skin = this.skinPopUp;
		int num = 600;
		int num2 = 450;
		float num3 = (float)Screen.width / 2f;
		float num4 = (float)Screen.height / 2f;
		float num5 = (float)num / 2f;
		float num6 = (float)num2 / 2f;
		GUI.BeginGroup(new Rect(num3 - num5, num4 - num6, num, num2));
		GUI.Box(new Rect(0f, 0f, num, num2), string.Empty);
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

	public virtual void popUp0()
	{
		GUI.skin = this.skinPopUp;
		int num = 300;
		int num2 = 240;
		float num3 = (float)Screen.width / 2f;
		float num4 = (float)Screen.height / 2f;
		float num5 = (float)num / 2f;
		float num6 = (float)num2 / 2f;
		GUI.BeginGroup(new Rect(num3 - num5, num4 - num6, num, num2));
		GUI.Box(new Rect(0f, 0f, num, num2), string.Empty);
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

	public virtual void popUpHRes1_2()
	{
		GUI.skin = this.skinPopUp;
		int num = 600;
		int num2 = 440;
		float num3 = (float)Screen.width / 2f;
		float num4 = (float)Screen.height / 2f;
		float num5 = (float)num / 2f;
		float num6 = (float)num2 / 2f;
		GUI.BeginGroup(new Rect(num3 - num5, num4 - num6, num, num2));
		GUI.Box(new Rect(0f, 0f, num, num2), string.Empty);
		GUI.Label(new Rect(10f, 5f, num - 20, 40f), MyString.STRING69_1 + this.popUpStep);
		GUI.DrawTexture(new Rect(20f, 60f, 120f, 120f), this.laser);
		GUI.DrawTexture(new Rect(240f, 60f, 120f, 120f), this.rocket);
		GUI.DrawTexture(new Rect(440f, 60f, 120f, 120f), this.flame);
		if (GUI.Button(new Rect(20f, 360f, 580f, 60f), MyString.STRING67))
		{
			this.popUpStep = 0;
		}
		int num7 = -1;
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
			num7 = 1;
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
			num7 = 2;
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
			num7 = 3;
		}
		if (num7 != -1)
		{
			if (this.popUpStep == 1)
			{
				PlayerPrefs.SetInt("weapon1", num7);
				this.weapon1 = num7;
			}
			else
			{
				PlayerPrefs.SetInt("weapon2", num7);
				this.weapon2 = num7;
			}
			this.switchWeapon.loadWeapons();
			if (this.popUpStep == this.switchWeapon.weaponIndex + 1)
			{
				this.switchWeapon.energy.current = 0;
				this.switchWeapon.reloadActiveWeapon();
				if (num7 == 3)
				{
					this.playerShootControl.texEnergyBar.texture = this.energyBad;
				}
			}
			else
			{
				this.switchWeapon.energy2.current = 0;
				int num8 = 0;
				Rect pixelInset = this.switchWeapon.energyTex.pixelInset;
				pixelInset.width = num8;
				this.switchWeapon.energyTex.pixelInset = pixelInset;
			}
		}
		GUI.EndGroup();
	}

	public virtual void popUp1_2()
	{
		GUI.skin = this.skinPopUp;
		int num = 300;
		int num2 = 220;
		float num3 = (float)Screen.width / 2f;
		float num4 = (float)Screen.height / 2f;
		float num5 = (float)num / 2f;
		float num6 = (float)num2 / 2f;
		GUI.BeginGroup(new Rect(num3 - num5, num4 - num6, num, num2));
		GUI.Box(new Rect(0f, 0f, num, num2), string.Empty);
		GUI.Label(new Rect(10f, 5f, num - 20, 20f), MyString.STRING69_1 + this.popUpStep);
		GUI.DrawTexture(new Rect(20f, 30f, 60f, 60f), this.laser);
		GUI.DrawTexture(new Rect(120f, 30f, 60f, 60f), this.rocket);
		GUI.DrawTexture(new Rect(220f, 30f, 60f, 60f), this.flame);
		if (GUI.Button(new Rect(20f, 170f, 260f, 30f), MyString.STRING67))
		{
			this.popUpStep = 0;
		}
		int num7 = -1;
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
			num7 = 1;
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
			num7 = 2;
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
			num7 = 3;
		}
		if (num7 != -1)
		{
			if (this.popUpStep == 1)
			{
				PlayerPrefs.SetInt("weapon1", num7);
				this.weapon1 = num7;
			}
			else
			{
				PlayerPrefs.SetInt("weapon2", num7);
				this.weapon2 = num7;
			}
			this.switchWeapon.loadWeapons();
			if (this.popUpStep == this.switchWeapon.weaponIndex + 1)
			{
				this.switchWeapon.energy.current = 0;
				this.switchWeapon.reloadActiveWeapon();
				if (num7 == 3)
				{
					this.playerShootControl.texEnergyBar.texture = this.energyBad;
				}
			}
			else
			{
				this.switchWeapon.energy2.current = 0;
				int num8 = 0;
				Rect pixelInset = this.switchWeapon.energyTex.pixelInset;
				pixelInset.width = num8;
				this.switchWeapon.energyTex.pixelInset = pixelInset;
			}
		}
		GUI.EndGroup();
	}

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
