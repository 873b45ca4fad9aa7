/*
 * Shows four level buttons whose unlock state comes from the saved "planet1_level" progress, plus
 * a back panel and a weapon panel. Start fills the texts and font sizes. On the first Update,
 * ResizeTexture measures the rendered texts and lays everything out, using the resize flag so the
 * layout runs only once. Update then hit-tests mouse clicks and loads the matching level through
 * LoadGame, but only for unlocked buttons.
 */
using UnityEngine;

[System.Serializable]
public class Planet1 : MonoBehaviour {
	//For Android (Resize GUI)
	public GUISkin skin;
	//For Android (Resize GUI)
	
	public GUIText text1;
	public GUIText text2;
	public GUIText text3;
	public GUIText text4;
	
	public GUITexture item1;
	public GUITexture item2;
	public GUITexture item3;
	public GUITexture item4;
	
	public GUIText textBack;
	public GUITexture itemBack;
	
	public GUIText textW1;
	public GUIText textW2;
	public GUITexture itemW;
	
	public Texture2D btnNormal;
	public Texture2D btnClicked;
	
	public Font bigFont;
	
	private int completedLevel;
	
	private bool showLoading=false;
	private bool resize = false;
	
	public void Awake() {
		//For Android (Resize GUI)
		showLoading=false;
		//For Android (Resize GUI)
	}

	public virtual void Start() {
		// Arms the one-time layout pass. It runs in the first Update, after the font sizes below
		// have been applied, so GetScreenRect measures the final text size.
		resize = true;
		// This is the number of completed levels, or 0 if none is saved. Button n+1 unlocks once
		// this exceeds n-1, so a value of 2 unlocks buttons 2 and 3 but not 4.
		completedLevel=PlayerPrefs.GetInt("planet1_level",0);
		
		//For Android (Reize GUI)
		int fontSize=(int)(Screen.height*0.04f);
		
		// A locked button keeps its existing texture and shows the locked label instead of its
		// number.
		if(completedLevel>0){
			text2.text="2";
			item2.texture=btnNormal;
		}else
			text2.text=MyString.STRING72;
		
		if(completedLevel>1){
			text3.text="3";
			item3.texture=btnNormal;
		}else
			text3.text=MyString.STRING72;
		
		if(completedLevel>2){
			text4.text="4";
			item4.texture=btnNormal;
		}else
			text4.text=MyString.STRING72;
		
		text1.fontSize=fontSize;
		text2.fontSize=fontSize;
		text3.fontSize=fontSize;
		text4.fontSize=fontSize;
		
		textBack.fontSize=fontSize;
		
		textW1.fontSize=fontSize;
		textW2.fontSize=fontSize;
		
		textW1.text=MyString.STRING102_1;
		textW2.text=MyString.STRING102_2;
	}

	public virtual void ResizeTexture() {
		if(resize){
			resize=false;
			// The back label's on-screen height drives every size below, so the layout scales with
			// the font.
			Rect backRect=textBack.GetScreenRect(Camera.main);
			Rect inset;
			Vector2 offset;
			
			//Items
			int size=(int)(backRect.height*3);
			// If backRect.height is 20, size is 60 and half is -30, which centres each button
			// vertically on its anchor.
			int half=-size/2;
			
			inset=item1.pixelInset;inset.width=size;inset.height=size;item1.pixelInset=inset;
			inset=item2.pixelInset;inset.width=size;inset.height=size;item2.pixelInset=inset;
			inset=item3.pixelInset;inset.width=size;inset.height=size;item3.pixelInset=inset;
			inset=item4.pixelInset;inset.width=size;inset.height=size;item4.pixelInset=inset;
			
			//Y
			inset=item1.pixelInset;inset.y=half;item1.pixelInset=inset;
			inset=item2.pixelInset;inset.y=half;item2.pixelInset=inset;
			inset=item3.pixelInset;inset.y=half;item3.pixelInset=inset;
			inset=item4.pixelInset;inset.y=half;item4.pixelInset=inset;
			
			//X
			inset=item1.pixelInset;inset.x=-size*2;item1.pixelInset=inset;
			inset=item2.pixelInset;inset.x=-size*0.7f;item2.pixelInset=inset;
			inset=item3.pixelInset;inset.x=size*0.7f;item3.pixelInset=inset;
			inset=item4.pixelInset;inset.x=size*2;item4.pixelInset=inset;
			
			// Each label is centred over its button, e.g. -120 + 60/2 = -90 for button 1.
			offset=text1.pixelOffset;offset.x=item1.pixelInset.x+item1.pixelInset.width/2;text1.pixelOffset=offset;
			offset=text2.pixelOffset;offset.x=item2.pixelInset.x+item2.pixelInset.width/2;text2.pixelOffset=offset;
			offset=text3.pixelOffset;offset.x=item3.pixelInset.x+item3.pixelInset.width/2;text3.pixelOffset=offset;
			offset=text4.pixelOffset;offset.x=item4.pixelInset.x+item4.pixelInset.width/2;text4.pixelOffset=offset;
			
			//Back
			inset=itemBack.pixelInset;inset.height=backRect.height*3;itemBack.pixelInset=inset;
			inset=itemBack.pixelInset;inset.width=backRect.width*1.5f;itemBack.pixelInset=inset;
			
			// Places the panel's top 5 px below the anchor so it hangs downward, then centres the
			// back label inside it.
			inset=itemBack.pixelInset;inset.y=-5-itemBack.pixelInset.height;itemBack.pixelInset=inset;
			
			offset=textBack.pixelOffset;offset.x=itemBack.pixelInset.x+itemBack.pixelInset.width/2;textBack.pixelOffset=offset;
			offset=textBack.pixelOffset;offset.y=itemBack.pixelInset.y+itemBack.pixelInset.height/2;textBack.pixelOffset=offset;
			
			//Weapon
			backRect=textW2.GetScreenRect(Camera.main);
			inset=itemW.pixelInset;inset.height=itemBack.pixelInset.height;itemW.pixelInset=inset;
			inset=itemW.pixelInset;inset.width=backRect.width*1.5f;itemW.pixelInset=inset;
			
			// Pushes the panel left of its anchor by its width plus 20 px, and below it by 5 px.
			inset=itemW.pixelInset;inset.x=-20-itemW.pixelInset.width;itemW.pixelInset=inset;
			inset=itemW.pixelInset;inset.y=-5-itemW.pixelInset.height;itemW.pixelInset=inset;
			
			offset=textW1.pixelOffset;offset.x=itemW.pixelInset.x+itemW.pixelInset.width/2;textW1.pixelOffset=offset;
			// Both weapon labels share the same centre x and y.
			offset=textW2.pixelOffset;offset.x=textW1.pixelOffset.x;textW2.pixelOffset=offset;
			
			int y=(int)(itemW.pixelInset.y+itemW.pixelInset.height/2);
			offset=textW2.pixelOffset;offset.y=y;textW2.pixelOffset=offset;
			offset=textW1.pixelOffset;offset.y=y;textW1.pixelOffset=offset;
		}
	}
	public virtual void Update() {
		ResizeTexture();
		//For Android (Resize GUI)
		
		if (Input.GetMouseButtonDown(0) && Time.timeScale > 0){
			if(item1.HitTest(Input.mousePosition)){
				item1.texture=btnClicked;
				LoadGame("tut_01");
			}else if(item2.HitTest(Input.mousePosition)){
				if(completedLevel>0){
					item2.texture=btnClicked;
					LoadGame("tut_02");
				}
			}else if(item3.HitTest(Input.mousePosition)){
				if(completedLevel>1){
					item3.texture=btnClicked;
					LoadGame("tut_03");
				}
			}else if(item4.HitTest(Input.mousePosition)){
				if(completedLevel>2){
					item4.texture=btnClicked;
					LoadGame("tut_04");
				}
			}
		}
	}
	
	/// <summary>
	/// Plays the attached audio, sets the loading flag, then loads the named scene.
	/// </summary>
	public virtual void LoadGame(string level) {
		audio.Play();
		showLoading=true;
		Application.LoadLevel(level);
	}
	public virtual void Main() {
		
	}
}
