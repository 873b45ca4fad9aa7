/*
 * Lays out and drives a title screen. Start sets seven GUIText labels to 6% of the screen height
 * and fills three of them from MyString. When MyString.LANGUAGE is Chinese, it also swaps the
 * more/rate labels and this object's own texture. The first Update then runs ResizeTexture once,
 * measuring rendered label rects to size the three menu backgrounds, the title texture and the two
 * square more/rate buttons. Later Updates only hit-test left clicks on more and rate, and open the
 * matching MainCameraScript URL.
 */
using System;



using UnityEngine;


[Serializable]
public class TitleScript : MonoBehaviour
{
	public GUITexture more;
	
	public GUITexture rate;
	
	public Font bigFont;
	
	public GUIText text1;
	
	public GUIText text2;
	
	public GUIText text3;
	
	public GUITexture item1;
	
	public GUITexture item2;
	
	public GUITexture item3;
	
	public Texture titleChinese;
	
	public GUIText textM1;
	
	public GUIText textM2;
	
	public GUIText textR1;
	
	public GUIText textR2;
	
	public GUITexture itemM;
	
	public GUITexture itemR;
	
	/// <summary>
	/// Stays true until ResizeTexture has run, which makes the layout a one-shot pass.
	/// </summary>
	private bool resize;

	public virtual void Start()
	{
		resize = true;
		// For example, a 1080-pixel-high screen gives 64-point labels, truncated from 64.8.
		int fSize = (int)(Screen.height * 0.06f);
		text1.fontSize = fSize;
		text2.fontSize = fSize;
		text3.fontSize = fSize;
		textM1.fontSize = fSize;
		textM2.fontSize = fSize;
		textR1.fontSize = fSize;
		textR2.fontSize = fSize;
		text1.text = MyString.STRING92;
		text2.text = MyString.STRING93;
		text3.text = MyString.STRING94;
		if (MyString.LANGUAGE == MyLanguage.Chinese)
		{
			textM1.text = "更多";
			textM2.text = "游戏";
			textR1.text = "评";
			textR2.text = "分";
			guiTexture.texture = titleChinese;
		}
	}

	/// <summary>
	/// Sizes everything from measured text, so it must run after Start has set the font sizes.
	/// Example with text2 measuring 200x50: the items are 280 wide at x -140, and the title is
	/// 616x140 at x -308. The items are then 100 high at y 20, -100 and -220, the labels are
	/// centred at y 70, -50 and -170, and the title sits at y 130.
	/// </summary>
	public virtual void ResizeTexture()
	{
		if (resize)
		{
			Rect inset;
			Vector2 offset;
			Rect rect1 = text2.GetScreenRect(Camera.main);
			int w = (int)(rect1.width * 1.4f);
			inset = item1.pixelInset; inset.width = w; item1.pixelInset = inset;
			inset = item2.pixelInset; inset.width = w; item2.pixelInset = inset;
			inset = item3.pixelInset; inset.width = w; item3.pixelInset = inset;
			inset = guiTexture.pixelInset; inset.width = w * 2.2f; guiTexture.pixelInset = inset;
			inset = guiTexture.pixelInset; inset.height = w / 2; guiTexture.pixelInset = inset;
			inset = guiTexture.pixelInset; inset.x = 0 - guiTexture.pixelInset.width / 2; guiTexture.pixelInset = inset;
			w = 0 - w / 2;
			inset = item1.pixelInset; inset.x = w; item1.pixelInset = inset;
			inset = item2.pixelInset; inset.x = w; item2.pixelInset = inset;
			inset = item3.pixelInset; inset.x = w; item3.pixelInset = inset;
			w = (int)(rect1.height * 2);
			inset = item1.pixelInset; inset.height = w; item1.pixelInset = inset;
			inset = item2.pixelInset; inset.height = w; item2.pixelInset = inset;
			inset = item3.pixelInset; inset.height = w; item3.pixelInset = inset;
			inset = item1.pixelInset; inset.y = w * 0.2f; item1.pixelInset = inset;
			inset = item2.pixelInset; inset.y = 0 - w; item2.pixelInset = inset;
			inset = item3.pixelInset; inset.y = 0 - w * 2.2f; item3.pixelInset = inset;
			offset = text1.pixelOffset; offset.y = item1.pixelInset.y + w / 2; text1.pixelOffset = offset;
			offset = text2.pixelOffset; offset.y = item2.pixelInset.y + w / 2; text2.pixelOffset = offset;
			offset = text3.pixelOffset; offset.y = item3.pixelInset.y + w / 2; text3.pixelOffset = offset;
			// Puts the title 1.1 item heights above item1's bottom edge.
			inset = guiTexture.pixelInset; inset.y = item1.pixelInset.y + w * 1.1f; guiTexture.pixelInset = inset;
			rect1 = textM1.GetScreenRect(Camera.main);
			w = (int)(rect1.width * 1.5f);
			int h = (int)(rect1.height * 4.5f);
			// The more/rate buttons are square, sized by the larger of 1.5 times the textM1 width
			// and 4.5 times its height; textR1 is never measured.
			if (h > w) w = h;
			inset = itemM.pixelInset; inset.height = w; itemM.pixelInset = inset;
			inset = itemM.pixelInset; inset.width = w; itemM.pixelInset = inset;
			offset = textM1.pixelOffset; offset.x = itemM.pixelInset.x + w / 2; textM1.pixelOffset = offset;
			offset = textM2.pixelOffset; offset.x = textM1.pixelOffset.x; textM2.pixelOffset = offset;
			offset = textM1.pixelOffset; offset.y = itemM.pixelInset.y + w / 2; textM1.pixelOffset = offset;
			offset = textM2.pixelOffset; offset.y = textM1.pixelOffset.y; textM2.pixelOffset = offset;
			inset = itemR.pixelInset; inset.height = w; itemR.pixelInset = inset;
			inset = itemR.pixelInset; inset.width = w; itemR.pixelInset = inset;
			// Ends itemR 20 pixels left of its anchor point, while itemM keeps its existing x.
			inset = itemR.pixelInset; inset.x = 0 - itemR.pixelInset.width - 20; itemR.pixelInset = inset;
			offset = textR1.pixelOffset; offset.x = itemR.pixelInset.x + w / 2; textR1.pixelOffset = offset;
			offset = textR2.pixelOffset; offset.x = textR1.pixelOffset.x; textR2.pixelOffset = offset;
			offset = textR1.pixelOffset; offset.y = itemR.pixelInset.y + w / 2; textR1.pixelOffset = offset;
			offset = textR2.pixelOffset; offset.y = textR1.pixelOffset.y; textR2.pixelOffset = offset;
			resize = false;
		}
	}

	public virtual void Update()
	{
		ResizeTexture();
		if (Input.GetMouseButtonDown(0))
		{
			// && binds more loosely than &, so the hit test and the active check are reached only
			// when the texture is assigned.
			if (more != null && more.HitTest(Input.mousePosition) & this.more.gameObject.activeInHierarchy)
			{
				Application.OpenURL(MainCameraScript.MORE_URL);
			}
			if (rate != null && rate.HitTest(Input.mousePosition) & this.rate.gameObject.activeInHierarchy)
			{
				Application.OpenURL(MainCameraScript.URL);
			}
		}
	}

	public virtual void Main()
	{
	}
}
