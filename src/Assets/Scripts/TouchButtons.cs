/*
 * Lays out the on-screen HUD once at scene start from screen size and DPI. Start looks up the two
 * pads by name. ResizeControlButtons then places two mirrored sets of left, right and jump touch
 * areas and initializes each pad's Joystick. ResizeEnergyBars finds the energy, weapon, health,
 * pause and score elements by name and stacks them relative to each other. Negative x insets
 * measure leftwards from an object's anchor, which is how the right-hand controls mirror the left
 * ones.
 */
using System;



using UnityEngine;


[Serializable]
public class TouchButtons : MonoBehaviour
{
	public GUITexture leftLeft;
	
	public GUITexture leftRight;
	
	public GameObject leftPad;
	
	public GUITexture rightLeft;
	
	public GUITexture rightRight;
	
	public GameObject rightPad;
	
	public GUITexture leftJump;
	
	public GUITexture rightJump;
	
	/// <summary>
	/// Multiplied by Screen.dpi to get the pad gap in pixels; ResizeEnergyBars uses it unconverted
	/// as a vertical offset.
	/// </summary>
	public float space;
	
	public Font fontBig;

	/// <summary>
	/// Example at 1280x720 with space 0.1 and dpi 320: w is 160, h is 180 and the gap is 32. The
	/// left pad is at x 5 and 352x180, leftRight is at x 197, and leftJump is 160x160 at x 96, y
	/// 144, so it overlaps the top of the pad. On the right, the pad is at x -357, rightLeft at x
	/// -357, rightRight at x -165 and rightJump at x -261.
	/// </summary>
	public virtual void ResizeControlButtons()
	{
		int w = Screen.width / 8;
		int h = Screen.height / 4;
		// This local shadows the field; if Screen.dpi reports 0, the gap becomes 0.
		int space = (int)(this.space * Screen.dpi);
		// The jump button is square: r equals hj, and both are an eighth of the screen width.
		int hj = Screen.width / 8;
		int r = hj;
		Rect inset;
		GUITexture left = (GUITexture)leftPad.GetComponent("GUITexture");
		inset = left.pixelInset; inset.x = 5; left.pixelInset = inset;
		inset = left.pixelInset; inset.y = 0; left.pixelInset = inset;
		inset = left.pixelInset; inset.width = w * 2 + space; left.pixelInset = inset;
		inset = left.pixelInset; inset.height = h; left.pixelInset = inset;
		inset = leftLeft.pixelInset; inset.x = 5; leftLeft.pixelInset = inset;
		inset = leftLeft.pixelInset; inset.y = 0; leftLeft.pixelInset = inset;
		inset = leftLeft.pixelInset; inset.width = w; leftLeft.pixelInset = inset;
		inset = leftLeft.pixelInset; inset.height = h; leftLeft.pixelInset = inset;
		inset = leftRight.pixelInset; inset.x = 5 + space + w; leftRight.pixelInset = inset;
		inset = leftRight.pixelInset; inset.y = 0; leftRight.pixelInset = inset;
		inset = leftRight.pixelInset; inset.width = w; leftRight.pixelInset = inset;
		inset = leftRight.pixelInset; inset.height = h; leftRight.pixelInset = inset;
		inset = leftJump.pixelInset; inset.x = (space + w) / 2; leftJump.pixelInset = inset;
		inset = leftJump.pixelInset; inset.y = h * 0.8f; leftJump.pixelInset = inset;
		inset = leftJump.pixelInset; inset.width = hj; leftJump.pixelInset = inset;
		inset = leftJump.pixelInset; inset.height = r; leftJump.pixelInset = inset;
		GUITexture right = (GUITexture)rightPad.GetComponent("GUITexture");
		inset = right.pixelInset; inset.x = -5 - (w * 2 + space); right.pixelInset = inset;
		inset = right.pixelInset; inset.y = 0; right.pixelInset = inset;
		inset = right.pixelInset; inset.width = w * 2 + space; right.pixelInset = inset;
		inset = right.pixelInset; inset.height = h; right.pixelInset = inset;
		inset = rightLeft.pixelInset; inset.x = 0 - (5 + w * 2 + space); rightLeft.pixelInset = inset;
		inset = rightLeft.pixelInset; inset.y = 0; rightLeft.pixelInset = inset;
		inset = rightLeft.pixelInset; inset.width = w; rightLeft.pixelInset = inset;
		inset = rightLeft.pixelInset; inset.height = h; rightLeft.pixelInset = inset;
		inset = rightRight.pixelInset; inset.x = 0 - (5 + w); rightRight.pixelInset = inset;
		inset = rightRight.pixelInset; inset.y = 0; rightRight.pixelInset = inset;
		inset = rightRight.pixelInset; inset.width = w; rightRight.pixelInset = inset;
		inset = rightRight.pixelInset; inset.height = h; rightRight.pixelInset = inset;
		inset = rightJump.pixelInset; inset.x = 0 - (5 + space / 2 + w + hj / 2); rightJump.pixelInset = inset;
		inset = rightJump.pixelInset; inset.y = h * 0.8f; rightJump.pixelInset = inset;
		inset = rightJump.pixelInset; inset.width = hj; rightJump.pixelInset = inset;
		inset = rightJump.pixelInset; inset.height = r; rightJump.pixelInset = inset;
		// Each Joystick is initialized only after its pad rect has been set above.
		Joystick joyLeft = (Joystick)leftPad.GetComponent("Joystick");
		Joystick joyRight = (Joystick)rightPad.GetComponent("Joystick");
		joyLeft.Initialize();
		joyRight.Initialize();
	}

	public virtual void ResizeEnergyBars()
	{
		// Example at 800x480: h is 48, w is 120 and the local space is 9. The offset is
		// 800-240-18-120-48 = 374, which leaves w unchanged; at 400 wide the offset is -26, so w
		// shrinks to 94.
		int h = Screen.height / 10;
		int w = (int)(h * 2.5f);
		int space = h / 5;
		GameObject eBar = GameObject.Find("Energy Bar");
		GUITexture eBack = GameObject.Find("Energy Back").guiTexture;
		GUITexture eFrame = GameObject.Find("Energy Frame").guiTexture;
		int offset = Screen.width - 240 - space * 2 - w - h;
		Debug.Log("offset: " + offset);
		// Only the width shrinks; h and the icons built from it keep their size, and a very narrow
		// screen can drive w to zero or below.
		if (offset < 0) w += offset;
		Rect inset;
		Vector2 textOffset;
		// The bar, back and frame get identical size and y, so they stack on one rect; y uses the
		// field this.space, not the local gap.
		inset = eBar.guiTexture.pixelInset; inset.width = w; eBar.guiTexture.pixelInset = inset;
		inset = eBar.guiTexture.pixelInset; inset.height = h; eBar.guiTexture.pixelInset = inset;
		inset = eBar.guiTexture.pixelInset; inset.y = 0 - (h + this.space); eBar.guiTexture.pixelInset = inset;
		inset = eBack.pixelInset; inset.width = w; eBack.pixelInset = inset;
		inset = eBack.pixelInset; inset.height = h; eBack.pixelInset = inset;
		inset = eBack.pixelInset; inset.y = 0 - (h + this.space); eBack.pixelInset = inset;
		inset = eFrame.pixelInset; inset.width = w; eFrame.pixelInset = inset;
		inset = eFrame.pixelInset; inset.height = h; eFrame.pixelInset = inset;
		inset = eFrame.pixelInset; inset.y = 0 - (h + this.space); eFrame.pixelInset = inset;
		// EnergyBar.Init runs after the bar rect is final.
		EnergyBar energyBar = (EnergyBar)eBar.GetComponent("EnergyBar");
		energyBar.Init();
		GameObject energy2Bar = GameObject.Find("Energy2 Bar");
		GUITexture energy2Back = GameObject.Find("Energy2 Back").guiTexture;
		inset = energy2Bar.guiTexture.pixelInset; inset.width = eFrame.pixelInset.width; energy2Bar.guiTexture.pixelInset = inset;
		// h / 10 is integer division before Mathf.Round, so h 48 gives 4, and adding 1 makes a
		// 5-pixel strip.
		inset = energy2Bar.guiTexture.pixelInset; inset.height = Mathf.Round(h / 10) + 1; energy2Bar.guiTexture.pixelInset = inset;
		inset = energy2Bar.guiTexture.pixelInset; inset.x = eFrame.pixelInset.x; energy2Bar.guiTexture.pixelInset = inset;
		// Hangs energy2 one gap below the frame's bottom edge, matching the frame's x and width.
		inset = energy2Bar.guiTexture.pixelInset; inset.y = eFrame.pixelInset.y - space - energy2Bar.guiTexture.pixelInset.height; energy2Bar.guiTexture.pixelInset = inset;
		inset = energy2Back.pixelInset; inset.width = energy2Bar.guiTexture.pixelInset.width; energy2Back.pixelInset = inset;
		inset = energy2Back.pixelInset; inset.height = energy2Bar.guiTexture.pixelInset.height; energy2Back.pixelInset = inset;
		inset = energy2Back.pixelInset; inset.y = energy2Bar.guiTexture.pixelInset.y; energy2Back.pixelInset = inset;
		EnergyBar energyBar2 = (EnergyBar)energy2Bar.GetComponent("EnergyBar");
		energyBar2.Init();
		GUITexture switchWeapon = GameObject.Find("Switch Weapon").guiTexture;
		inset = switchWeapon.pixelInset; inset.height = h; switchWeapon.pixelInset = inset;
		inset = switchWeapon.pixelInset; inset.width = h; switchWeapon.pixelInset = inset;
		// Switch Weapon sits one icon width plus a gap to the right of the weapon icon, with both
		// below energy2.
		inset = switchWeapon.pixelInset; inset.x = eFrame.pixelInset.x + h + space; switchWeapon.pixelInset = inset;
		inset = switchWeapon.pixelInset; inset.y = energy2Back.pixelInset.y - space - switchWeapon.pixelInset.height; switchWeapon.pixelInset = inset;
		GUITexture weaponIcon = GameObject.Find("Weapon Icon").guiTexture;
		inset = weaponIcon.pixelInset; inset.width = h; weaponIcon.pixelInset = inset;
		inset = weaponIcon.pixelInset; inset.height = h; weaponIcon.pixelInset = inset;
		inset = weaponIcon.pixelInset; inset.x = eFrame.pixelInset.x; weaponIcon.pixelInset = inset;
		inset = weaponIcon.pixelInset; inset.y = switchWeapon.pixelInset.y; weaponIcon.pixelInset = inset;
		GUIText health = GameObject.Find("GUI Health").guiText;
		GUIText score = GameObject.Find("GUI Score").guiText;
		// The big font is applied before the health text is measured, so the rect below reflects
		// it.
		if (!(Screen.dpi <= 300))
		{
			health.font = fontBig;
			score.font = fontBig;
		}
		GUITexture healthIcon = GameObject.Find("Health Icon").guiTexture;
		// Measured once: the offsets changed afterwards move the text, but this stored size is
		// reused for the icon and the gaps.
		Rect rect = health.GetScreenRect();
		inset = healthIcon.pixelInset; inset.width = rect.height; healthIcon.pixelInset = inset;
		inset = healthIcon.pixelInset; inset.height = rect.height; healthIcon.pixelInset = inset;
		// For example, with text 100x40 and space 9: the health text goes to y -20 and the icon is
		// 40x40 at y -60; the health text then goes to x -118 and the icon to x -167.
		textOffset = health.pixelOffset; textOffset.y = 0 - rect.height / 2; health.pixelOffset = textOffset;
		inset = healthIcon.pixelInset; inset.y = health.pixelOffset.y - rect.height; healthIcon.pixelInset = inset;
		textOffset = health.pixelOffset; textOffset.x = 0 - (rect.width + space * 2); health.pixelOffset = textOffset;
		inset = healthIcon.pixelInset; inset.x = health.pixelOffset.x - space - healthIcon.pixelInset.width; healthIcon.pixelInset = inset;
		GUITexture pause = GameObject.Find("Pause").guiTexture;
		inset = pause.pixelInset; inset.width = h; pause.pixelInset = inset;
		inset = pause.pixelInset; inset.height = h; pause.pixelInset = inset;
		inset = pause.pixelInset; inset.x = 0 - h - space; pause.pixelInset = inset;
		// Pause, and then the score text, are stacked below the health icon, each one gap lower.
		inset = pause.pixelInset; inset.y = healthIcon.pixelInset.y - space - pause.pixelInset.height; pause.pixelInset = inset;
		textOffset = score.pixelOffset; textOffset.x = 0 - space; score.pixelOffset = textOffset;
		textOffset = score.pixelOffset; textOffset.y = pause.pixelInset.y - space; score.pixelOffset = textOffset;
	}

	public virtual void Start()
	{
		// Replaces any inspector-assigned pads; both lookups must succeed before
		// ResizeControlButtons reads them.
		leftPad = GameObject.Find("Left Pad");
		rightPad = GameObject.Find("Right Pad");
		ResizeControlButtons();
		ResizeEnergyBars();
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
