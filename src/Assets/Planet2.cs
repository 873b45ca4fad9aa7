/*
 * Sets the weapon panel texts and font sizes in Awake. Start then measures textW2 as rendered and
 * sizes the weapon panel from it: three text-heights tall, one and a half text-widths wide,
 * anchored 20 px left and 5 px below its origin. Both labels are centred in the panel.
 */
using UnityEngine;

[System.Serializable]
public class Planet2 : MonoBehaviour {
	public GUIText textW1;
	public GUIText textW2;
	public GUITexture itemW;
	
	public GUIText textScore;
	public Font bigFont;
	
	public void Awake() {
		textW1.text=MyString.STRING102_1;
		textW2.text=MyString.STRING102_2;
		
		// Font sizes are set in Awake so they are already applied when Start measures the text
		// rectangle.
		int fontSize=(int)(Screen.height*0.04f);
		textW1.fontSize=fontSize;
		textW2.fontSize=fontSize;
		
		textScore.fontSize=(int)(Screen.height*0.06f);
	}

	public virtual void Start() {
		Rect backRect=textW2.GetScreenRect(Camera.main);
		Rect inset;
		Vector2 offset;
			
		inset=itemW.pixelInset;inset.height=backRect.height*3;itemW.pixelInset=inset;
		inset=itemW.pixelInset;inset.width=backRect.width*1.5f;itemW.pixelInset=inset;
		
		inset=itemW.pixelInset;inset.x=-20-itemW.pixelInset.width;itemW.pixelInset=inset;
		inset=itemW.pixelInset;inset.y=-5-itemW.pixelInset.height;itemW.pixelInset=inset;
		
		offset=textW1.pixelOffset;offset.x=itemW.pixelInset.x+itemW.pixelInset.width/2;textW1.pixelOffset=offset;
		offset=textW2.pixelOffset;offset.x=textW1.pixelOffset.x;textW2.pixelOffset=offset;
		
		int y=(int)(itemW.pixelInset.y+itemW.pixelInset.height/2);
		offset=textW2.pixelOffset;offset.y=y;textW2.pixelOffset=offset;
		offset=textW1.pixelOffset;offset.y=y;textW1.pixelOffset=offset;
	}

	public virtual void Update() {
	}
	
	public virtual void Main() {
		
	}
}
