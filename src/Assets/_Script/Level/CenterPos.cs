/*
 * Lays out one cell of a level-select grid: the screen is cut into equal units, the label is
 * centred on the cell for column and row, and the texture is a square centred on the same point.
 * Start measures the label, which Awake has sized to 4% of screen height, and caps the square at
 * three label heights. UpdateText also reads saved progress under pref and locks the cell when its
 * number lies beyond the next playable level.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(GUIText))]
[RequireComponent(typeof(Button))]
public class CenterPos 
	: MonoBehaviour
{
	public int column = 1;
	public int row = 1;
	
	public int numColumn = 5;
	public int numRow = 3;
	
	public int spaceRatio = 3;
	
	public int yOffset = 70;
	public int maxSize = 60;
	
	public GUITexture texture;
	public string pref = "planet2_level";
	
	public Font bigFont;
	
	public void Awake ()
	{
		guiText.fontSize = (int)(Screen.height * 0.04f);
	}
	
	public void Start ()
	{
		// Each column takes spaceRatio units plus a one-unit gap, with one extra gap at the end.
		// For 5 columns and ratio 3 that is 5*3+1+5 = 21 units, so a 1050-pixel screen gives
		// divider 50.
		int fdiv = numColumn * spaceRatio + 1 + numColumn;
		int divider = Screen.width / fdiv;
		
		Rect textRect = guiText.GetScreenRect(Camera.main);
		
		maxSize = (int)(textRect.height * 3);
		
		UpdateText(fdiv, divider);
		UpdateTexture(fdiv, divider);
	}
	
	public void UpdateTexture(int space, int divider)
	{
		Vector3 pos = transform.position;
		pos.x = 0;
		transform.position = pos;
		
		var pSize = spaceRatio * divider;
		var offset = 0;
		if(pSize > maxSize)
		{
			// Shrinking the square to maxSize and shifting it by half the surplus keeps it centred
			// in its cell: a 150-pixel cell with maxSize 60 gets offset 45.
			offset = (int)((pSize - maxSize) * 0.5f);
			
			pSize = maxSize;
		}	
		
		var yspace = numRow * spaceRatio + 1 + numRow;
		var yDivider = (Screen.height - yOffset - 75) / yspace;
		
		pos = transform.position;
		pos.y = 1;
		transform.position = pos;
		
		var ypSize = spaceRatio * yDivider;
		
		Rect inset = texture.pixelInset;
		inset.x = (column-1)*spaceRatio*divider+column*divider+offset;
		texture.pixelInset = inset;
		
		inset = texture.pixelInset;
		// Distance from the top to the row centre, plus half the square's side (full half-cell
		// minus offset), negated. This puts the lower edge where the square ends up centred on the
		// row.
		inset.y = 0-(yOffset + ypSize*0.5f + (row-1)*spaceRatio*yDivider + row*yDivider
					+ spaceRatio*divider*0.5f - offset);
		texture.pixelInset = inset;
		
		inset = texture.pixelInset;
		inset.width = pSize;
		texture.pixelInset = inset;
		
		inset = texture.pixelInset;
		inset.height = pSize;
		texture.pixelInset = inset;
	}
	
	public void UpdateText(int space, int divider)
	{
		Vector3 pos = transform.position;
		pos.x = 0;
		transform.position = pos;
		
		Vector2 offset = guiText.pixelOffset;
		offset.x = (column-1)*spaceRatio*divider+column*divider+spaceRatio*divider*0.5f;
		guiText.pixelOffset = offset;
		
		var yspace = numRow * spaceRatio + 1 + numRow;
		var yDivider = (Screen.height - yOffset - 75) / yspace;
		
		pos = transform.position;
		pos.y = 1;
		transform.position = pos;
		
		offset = guiText.pixelOffset;
		offset.y = 0-(yOffset + (row-1)*spaceRatio*yDivider + row*yDivider + spaceRatio*yDivider*0.5f);
		guiText.pixelOffset = offset;
		
		var lastLevel = PlayerPrefs.GetInt(pref, 0);
		Debug.Log("Last Level-" + pref + ": "+ lastLevel);
		
		var number = 0;
		// Example: with 2 saved, label 4 gives 3 > 2 and is locked, while label 3 stays open.
		// Labels that are not numbers are never locked.
		if(int.TryParse(guiText.text, out number) && number-1 > lastLevel)
		{
			var button = (Button) GetComponent("Button");
			button.disabled = true;
			
			if(texture != null)
				texture.texture = button.textureDisabled;
			else if (guiTexture != null)
				guiTexture.texture = button.textureDisabled;
			
			guiText.text = MyString.STRING72;
		}
	}
}
