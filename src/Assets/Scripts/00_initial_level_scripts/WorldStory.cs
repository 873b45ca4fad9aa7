/*
 * Draws the story text for the world chosen on the selection screen, in a box that fills the
 * screen to the right of the buttons. World sets storyIndex, disabled and the button size. The box
 * stays hidden until buttonHeight is nonzero. Awake loads the three story strings and stops any
 * playing MusicPlayer.
 */
using UnityEngine;

[System.Serializable]
public class WorldStory : MonoBehaviour
{
	UnityScript.Lang.Array story = null;

	public int storyIndex;

	public GUISkin skin;
	public bool disabled = false;
	public Font fontBig;

	public int offset;
	public int buttonWidth;
	public int buttonHeight;

	public virtual void Start ()
	{
		offset = 20;
	}
	
	public virtual void OnGUI ()
	{
		if(buttonHeight == 0)
		{
			return;
		}

		GUI.skin = skin;
		GUIStyle style = skin.GetStyle("Box");
		style.fontSize = (int)(Screen.height*0.04f);
		
		// With a 1280-wide screen, buttonWidth 120 and offset 20, the box is 1100 wide and starts
		// at x = 160.
		int w = Screen.width-(buttonWidth+offset*3);
		int h = Screen.height-(buttonHeight+offset*3);
		
		Rect r = new Rect(buttonWidth+offset*2, offset, w, h);
		GUI.BeginGroup(r);

		// storyIndex must be 0, 1 or 2, matching the three strings pushed in Awake.
		string s = story[storyIndex] as string;	
		if(disabled)
		{
			s += "\n(" + MyString.STRING88 + ")";
		}
		GUI.Box (new Rect(0,0,w,h), s);
		
		GUI.EndGroup();
	}

	public virtual void Awake()
	{
		storyIndex = 0;
		story = new UnityScript.Lang.Array();
		buttonHeight = 0;
		buttonWidth = 0;
		
		story.Push(MyString.STRING89);
		story.Push(MyString.STRING90);
		story.Push(MyString.STRING91);
		
		if(MusicPlayer.INSTANCE != null )
		{
			MusicPlayer.INSTANCE.Stop();
			MusicPlayer.INSTANCE = null;
		}
	}
}
