/*
 * Makes a GUI texture a clickable button that plays its sound, shows the clicked texture, stores
 * previousScene in Variables and loads levelName. With isBack set, Awake gives it a back label and
 * Start sizes the background around that label.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class Button
	: MonoBehaviour
{	
	public string levelName;
	public Texture2D textureNormal;
	public Texture2D textureClicked;
	public Texture2D textureDisabled;
	public bool disabled = false;
	
	public GUITexture texture;
	
	public string previousScene = "title";
	
	public bool destroyOnClick = false;
	public GameObject destroyedObject = null;
	
	public GUIText text;
	public Font bigFont;
	
	public bool isBack = false;
	
	bool resize;
	
	public void Awake ()
	{
		if(isBack)
		{
			text.text = MyString.STRING97;
			text.fontSize = (int)(Screen.height * 0.04f);
		}
		
	}
	
	public void Start ()
	{
		resize = true;
		if(isBack)
		{
			Rect textRect = text.GetScreenRect(Camera.main);
			
			Rect inset = guiTexture.pixelInset;
			inset.height = textRect.height * 3;
			guiTexture.pixelInset = inset;
			
			inset = guiTexture.pixelInset;
			inset.width = textRect.width * 1.5f;
			guiTexture.pixelInset = inset;
			
			inset = guiTexture.pixelInset;
			// Places the background's top 5 pixels below the anchor, 3 label heights tall and 1.5
			// label widths wide, then centres the label on it.
			inset.y = -5 - guiTexture.pixelInset.height;
			guiTexture.pixelInset = inset;
			
			Vector2 offset = text.pixelOffset;
			offset.x = guiTexture.pixelInset.x + guiTexture.pixelInset.width / 2;
			text.pixelOffset = offset;
			
			offset = text.pixelOffset;
			offset.y = guiTexture.pixelInset.y + guiTexture.pixelInset.height / 2;
			text.pixelOffset = offset;
		}
	}
	
	public void Update ()
	{
		if(disabled)
			return;
	
		// Clicks are ignored while the game is paused with timeScale 0.
		if(Input.GetMouseButtonDown(0) && Time.timeScale > 0)
		{
			// check hit
			bool buttonHit = false;
			if(texture != null)
			{
				if(texture.HitTest(Input.mousePosition))
					buttonHit = true;
			}
			else if(guiTexture != null)
			{
				if(guiTexture.HitTest(Input.mousePosition))
					buttonHit = true;
			}
		
			if(buttonHit)
			{
				audio.Play();
				if(texture != null)
					texture.texture = textureClicked;
				else if(guiTexture != null)
					guiTexture.texture = textureClicked;
					
				if(levelName != null)
				{
					Variables.previousScene = previousScene;
					if(destroyOnClick == true)
						Destroy(destroyedObject);
					// An empty levelName still records previousScene and destroys the object, but
					// loads nothing.
					if(!string.IsNullOrEmpty(levelName))
						Application.LoadLevel(levelName);
				}
			}
		}
	}
}
