/*
 * Positions and sizes its GUI texture every frame as a square in a column and row grid. It uses
 * the same layout as CenterPos, except that 75 pixels are not subtracted from the height and
 * maxSize is used as set.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(GUITexture))]
public class CenterPosTexture
	: MonoBehaviour
{
	public int numColumn = 5;
	public int column = 1;
	
	public int spaceRatio = 3;
	public int maxSize = 60;
	
	public int numRow = 2;
	public int row = 1;
	
	public int yOffset = 70;
	
	public void Update ()
	{	
		var fdiv = numColumn * spaceRatio + 1 + numColumn;
		var divider = Screen.width / fdiv;
		
		Vector3 pos = transform.position;
		pos.x = 0;
		transform.position = pos;
		
		var pSize = spaceRatio * divider;
		var offset = 0;
		if(pSize > maxSize)
		{
			offset = (int)((pSize - maxSize) * 0.5f);
			
			pSize = maxSize;
		}
		
		var yspace = numRow * spaceRatio + 1 + numRow;
		// Integer division: with 2 rows and ratio 3, 9 units share 600 - 70 = 530 pixels, giving
		// 58.
		var yDivider = (Screen.height - yOffset) / yspace;
		
		pos = transform.position;
		pos.y = 1;
		transform.position = pos;
		
		var ypSize = spaceRatio * yDivider;
		
		Rect inset = guiTexture.pixelInset;
		inset.x = (column-1)*spaceRatio*divider+column*divider+offset;
		guiTexture.pixelInset = inset;
		
		inset = guiTexture.pixelInset;
		inset.y = 0-(yOffset + ypSize*0.5f + (row-1)*spaceRatio*yDivider + row*yDivider
					+ spaceRatio*divider*0.5f - offset);
		guiTexture.pixelInset = inset;
		
		inset = guiTexture.pixelInset;
		inset.width = pSize;
		guiTexture.pixelInset = inset;
		
		inset = guiTexture.pixelInset;
		inset.height = pSize;
		guiTexture.pixelInset = inset;
	}
}
