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
			
			float h = textRect.height * 3;
			Rect inset = guiTexture.pixelInset;
			inset.height = h;
			guiTexture.pixelInset = inset;
			
			float w = textRect.width * 1.5f;
			inset = guiTexture.pixelInset;
			inset.width = w;
			guiTexture.pixelInset = inset;
			
			float y = -5 - guiTexture.pixelInset.height;
			inset = guiTexture.pixelInset;
			inset.y = y;
			guiTexture.pixelInset = inset;
			
			float textX = guiTexture.pixelInset.x + guiTexture.pixelInset.width / 2;
			Vector2 offset = text.pixelOffset;
			offset.x = textX;
			text.pixelOffset = offset;
			
			float textY = guiTexture.pixelInset.y + guiTexture.pixelInset.height / 2;
			offset = text.pixelOffset;
			offset.y = textY;
			text.pixelOffset = offset;
		}
	}
	
	public void Update ()
	{
		if(disabled)
			return;
	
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
					if(!string.IsNullOrEmpty(levelName))
						Application.LoadLevel(levelName);
				}
			}
		}
	}
}
