/*
 * Blinks the attached GUITexture by swapping its color between color1 and color2 every time
 * seconds, starting one second after Start.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
[System.Serializable]
public class ColorAnimation : MonoBehaviour {
	public Color color1;
	public Color color2;
	public float time;
	
	
	public ColorAnimation () {
	}
	
	
	public virtual void Start () {
		InvokeRepeating("ChangeColor", 1, time);
	}
	
	public virtual void ChangeColor () {
		// Any color other than color1, including the starting one, is replaced by color1.
		if(guiTexture.color == color1) {
			guiTexture.color = color2;
		}else{
			guiTexture.color = color1;
		}
	}
	public virtual void Main(){}
}
