/*
 * Runs the title screen. A wall slides toward wallPos with a looping sound until it is close, then
 * the closing sound plays. While the left mouse button is held, it raycasts from the cursor and
 * matches hit colliders by tag against the two buttons. The start button loads world, and the
 * control button toggles and saves the control scheme once per press.
 */
using UnityEngine;

[System.Serializable]
public class TitleFlow : MonoBehaviour {
	public AudioSource sound_sliding;
	public AudioSource sound_closed;
	public Transform wall;
	public Vector3 wallPos;
	public bool wallMove;
	public GameObject buttonStart;
	public GameObject buttonControl;
	public bool isPushed;
	public Color initColor;
	
	public TitleFlow () {
		wallMove = true;
	}
	
	public virtual void Start () {
		sound_sliding.loop = true;
		sound_sliding.Play();
		initColor = buttonControl.renderer.material.color;
		// Starting as pushed means the control button cannot toggle until the mouse has been
		// released once.
		isPushed = true;
		if(MainCameraScript.CONTROL != 0) {
			MainCameraScript.CONTROL = PlayerPrefs.GetInt("control", 2);
		}
		UpdateText();
	}
	
	public virtual void Update () {
		if(wallMove) {
			// Lerp by deltaTime covers a share of the remaining gap each frame, so the wall slows
			// down and never quite arrives. The 0.5 threshold ends the slide.
			wall.position = Vector3.Lerp(wall.position, wallPos, 1.0f * Time.deltaTime);
			if(Vector3.Distance(wall.position, wallPos) < 0.5f) {
				sound_sliding.Pause();
				sound_closed.Play();
				wallMove = false;
			}
		}
		
		//マウスの左ボタンが押されている時の処理
		if(Input.GetMouseButton(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit[] hits = Physics.RaycastAll(ray, 100.0f);
			for(int i = 0;i < hits.Length;i++) {
				//現在処理中のHit情報をデバッグに表示する
				Debug.Log("Hit: " + hits[i].collider.tag + ", point: " + hits[i].point);
				if(hits[i].collider.tag == buttonStart.tag) {
					buttonStart.renderer.material.color = new Color(0.5f, 0.2f, 0.2f);
					Application.LoadLevel( "world" );
					break;
				}else if(hits[i].collider.tag == buttonControl.tag) {
					if(!isPushed) {
						buttonControl.renderer.material.color = new Color(0.5f, 0.2f, 0.2f);
						isPushed = true;
						SwapControl();
					}
				}
			}
		}else if(Input.GetMouseButtonUp(0)) {
			isPushed = false;
			buttonControl.renderer.material.color = initColor;
		}
	}
	
	public virtual void SwapControl () {
		if(MainCameraScript.CONTROL == 1) {
			MainCameraScript.CONTROL = 2;
		}else{
			MainCameraScript.CONTROL = 1;
		}
		PlayerPrefs.SetInt("control", MainCameraScript.CONTROL);
		UpdateText();
	}
	
	public virtual void UpdateText () {
		if(MainCameraScript.CONTROL == 1) {
			((TextMesh)buttonControl.GetComponent(typeof(TextMesh))).text = "Control: Slide Pad";
		}else{
			((TextMesh)buttonControl.GetComponent(typeof(TextMesh))).text = "Control: Buttons";
		}
	}
	public virtual void Main(){}
}
