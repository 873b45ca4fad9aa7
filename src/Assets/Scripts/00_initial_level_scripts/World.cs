/*
 * A world-selection screen. Each Update first runs a one-time layout of the three world buttons,
 * the start and back buttons and their labels, then polls left clicks. Clicking a world button
 * swaps the skybox material, highlights that button, sets selectedWorld, and pushes that index and
 * a locked flag into the WorldStory component on storyObject. Worlds two and three unlock from
 * progress read from PlayerPrefs. Start loads the chosen scene only while its texture is not
 * btnDisabled, and back loads the title scene.
 */
using UnityEngine;

[System.Serializable]
public class World : MonoBehaviour
{
	public Material planet1;
	public Material planet2;
	public Material planet3;

	public GUITexture item1;
	public GUITexture item2;
	public GUITexture item3;
	public GUITexture start;
	public GUITexture back;

	public Texture btnNormal;
	public Texture btnClicked;
	public Texture btnDisabled;

	public int selectedWorld;

	public GameObject storyObject;
	private Skybox skyBox;
	private WorldStory storyScript;

	public GUISkin skin;
	public Font bigFont;

	public GUIText text1;
	public GUIText text2;
	public GUIText text3;
	public GUIText backText;

	public GUIText startText;

	public GUITexture itemStart;
	public GUITexture itemBack;

	AndroidJavaObject android;

	bool resize;

	public virtual void Start()
	{
		// CheckMouse writes storyIndex and disabled into this cached WorldStory on every world
		// click.
		storyScript = (WorldStory)storyObject.GetComponent("WorldStory");
		skyBox = (Skybox)GetComponent(typeof(Skybox));

		// The layout is deferred to the first Update; ResizeTexture then measures text2 after the
		// font sizes below have been set.
		resize = true;

		// Font size is 4% of the screen height, for example 28 px on a 720 px screen.
		int f = (int)(Screen.height*0.04f);
		text1.fontSize = f;
		text2.fontSize = f;
		text3.fontSize = f;
		backText.fontSize = f;
		startText.fontSize = f;
		
		text1.text = MyString.STRING98;
		text2.text = MyString.STRING99;
		text3.text = MyString.STRING100;
		startText.text = MyString.STRING101;
	}

	public virtual void ResizeTexture()
	{
		if(resize)
		{
			resize = false;
			
			// Every button size comes from text2's on-screen rect. A 100x30 rect gives world and
			// start buttons 120 wide, a back button 60 wide, and all of them 60 high.
			Rect rect = text2.GetScreenRect(Camera.main);
			int w = (int)(rect.width*1.2f);

			Rect inset1 = item1.pixelInset;
			Rect inset2 = item2.pixelInset;
			Rect inset3 = item3.pixelInset;
			Rect insetStart = itemStart.pixelInset;
			Rect insetBack = itemBack.pixelInset;
			
			inset1.width = w;
			inset2.width = w;
			inset3.width = w;
			
			insetStart.width = w;
			insetBack.width = w/2;
			
			// A negative inset x puts the start button to the left of its anchor, with a 20 px
			// margin.
			insetStart.x = 0-insetStart.width-20;
			
			w = (int)(rect.height*2);
			inset1.height = w;
			inset2.height = w;
			inset3.height = w;
			insetStart.height = w;
			insetBack.height = w;
			
			// Buttons stack downward in steps of 1.25 button heights, leaving a gap of a quarter
			// height. With h = 60 the y values are -75, -150 and -225, and back is at -300.
			inset1.y = 0-w*1.25f;
			inset2.y = 0-w*2.5f;
			inset3.y = 0-w*3.75f;
			insetBack.y = 0-w*5;

			item1.pixelInset = inset1;
			item2.pixelInset = inset2;
			item3.pixelInset = inset3;
			itemStart.pixelInset = insetStart;
			itemBack.pixelInset = insetBack;

			Vector2 offset1 = text1.pixelOffset;
			Vector2 offset2 = text2.pixelOffset;
			Vector2 offset3 = text3.pixelOffset;
			Vector2 offsetBack = backText.pixelOffset;
			Vector2 offsetStart = startText.pixelOffset;
			
			// Each label's offset is set to the centre of its button's inset, so the text sits in
			// the middle of the button.
			offset1.x = inset1.x+inset1.width/2;
			offset2.x = inset2.x+inset2.width/2;
			offset3.x = inset3.x+inset3.width/2;
			offsetBack.x = insetBack.x+insetBack.width/2;
			
			offset1.y = inset1.y+inset1.height/2;
			offset2.y = inset2.y+inset2.height/2;
			offset3.y = inset3.y+inset3.height/2;
			offsetBack.y = insetBack.y+insetBack.height/2;
			
			offsetStart.x = insetStart.x+insetStart.width/2;
			offsetStart.y = insetStart.y+insetStart.height/2;

			text1.pixelOffset = offset1;
			text2.pixelOffset = offset2;
			text3.pixelOffset = offset3;
			backText.pixelOffset = offsetBack;
			startText.pixelOffset = offsetStart;
			
			// WorldStory.OnGUI draws nothing while buttonHeight is 0, and it uses these sizes to
			// place its box beside the buttons.
			WorldStory ws = (WorldStory)storyObject.GetComponent(typeof(WorldStory));
			ws.buttonHeight =  (int)item1.pixelInset.height;
			ws.buttonWidth = (int)item1.pixelInset.width;
		}
	}

	// Update is called once per frame
	public virtual void Update ()
	{
		ResizeTexture();
		CheckMouse();
	}

	public virtual void CheckMouse ()
	{	
		// The else-if chain handles at most one button per click, tested in this order.
		if(Input.GetMouseButtonDown(0))
		{
			if(item1.HitTest(Input.mousePosition))
			{
				audio.Play();
				// World one has no unlock check, so it always re-enables the start button.
				skyBox.material = planet1;
				item1.texture = btnClicked;
				item2.texture = btnNormal;
				item3.texture = btnNormal;
				start.texture = btnNormal;
				
				selectedWorld = 0;
				storyScript.storyIndex = selectedWorld;
				storyScript.disabled = false;
			}
			else if(item2.HitTest(Input.mousePosition))
			{
				audio.Play();
				skyBox.material = planet2;
				item1.texture = btnNormal;
				item2.texture = btnClicked;
				item3.texture = btnNormal;
				
				int lstPlanetLevel = 1;
				// A missing key reads as 0. World two stays locked until planet1_level is at least
				// 4, so a value of 3 still disables start.
				lstPlanetLevel = PlayerPrefs.GetInt("planet1_level", 0);

				if(lstPlanetLevel < 4)
				{
					start.texture = btnDisabled;
					storyScript.disabled = true;
				}
				else
				{
					start.texture = btnNormal;
					storyScript.disabled = false;
				}

				selectedWorld = 1;
				storyScript.storyIndex = selectedWorld;
			}
			else if(item3.HitTest(Input.mousePosition))
			{
				audio.Play();
				skyBox.material = planet3;
				item1.texture = btnNormal;
				item2.texture = btnNormal;
				item3.texture = btnClicked;

				int lstPlanetLevel = 1;
				// World three needs planet2_level of at least 15.
				lstPlanetLevel = PlayerPrefs.GetInt("planet2_level", 0);

				if(lstPlanetLevel < 15)
				{
					start.texture = btnDisabled;
					storyScript.disabled = true;
				}
				else
				{
					start.texture = btnNormal;
					storyScript.disabled = false;
				}

				selectedWorld = 2;
				storyScript.storyIndex = selectedWorld;
			}
			else if(start.texture != btnDisabled && start.HitTest(Input.mousePosition))
			{
				audio.Play();
				start.texture = btnClicked;
				// storyObject is destroyed before the scene loads.
				Destroy(storyObject);
				if(selectedWorld == 0)
					Application.LoadLevel("planet1");
				else if(selectedWorld == 1)
					Application.LoadLevel("planet2");
				else if(selectedWorld == 2)
					Application.LoadLevel("planet3");
			}
			else if(back.HitTest(Input.mousePosition))
			{
				// Back skips the click sound and goes straight to the title scene.
				back.texture = btnClicked;
				Destroy(storyObject);
				Application.LoadLevel("title");
			}
		}
	}
}
