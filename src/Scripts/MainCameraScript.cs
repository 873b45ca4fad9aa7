using UnityEngine;

[System.Serializable]
public class MainCameraScript : MonoBehaviour {
	[System.NonSerialized]
	public static int CONTROL = 2;
	[System.NonSerialized]
	public static bool POINTER_CONSUMED;
	//the store pages of the published game (its own page, and the developer's other games): set them before publishing
	[System.NonSerialized]
	public static string URL = "https://play.google.com/store/apps/details?id=com.robotrevenge.shooter";
	[System.NonSerialized]
	public static string MORE_URL = "https://play.google.com/store/apps/developer?id=Robot+Revenge+Games";
	public bool start;
	private GameObject player;
	private Vector3 offset;
	private GUITexture[] controls;

	public virtual void Awake () {
		CONTROL = PlayerPrefs.GetInt("control", CONTROL);
	}

	public virtual void Start () {
		player = GameObject.FindWithTag("Player");
		if (player != null) offset = transform.position - player.transform.position;
		//a press on these does not shoot (a pad is off while the other one is in use)
		string[] names = { "Left Pad", "Right Pad", "Left Jump", "Right Jump", "Switch Weapon", "Pause" };
		controls = new GUITexture[names.Length];
		for (int i = 0; i < names.Length; i++) {
			GameObject control = GameObject.Find(names[i]);
			if (control != null) controls[i] = control.guiTexture;
		}
	}

	public virtual void Update () {
		PlayerShootControl.SHOOT_TARGET = Vector3.zero;
		if (player == null) return;
		//follow the player along the level, from the camera's side
		Vector3 target = player.transform.position + offset;
		transform.position = new Vector3(transform.position.x, target.y, target.z);

		if (!start || POINTER_CONSUMED) return;
		if (CONTROL == 0) {
			if (Input.GetMouseButton(0)) Aim(Input.mousePosition);
		}else{
			for (int i = 0; i < Input.touchCount; i++) {
				Touch t = Input.GetTouch(i);
				if (t.phase != TouchPhase.Ended && Aim(t.position)) break;
			}
		}
	}

	///<summary>
	///Aim at the world point under the pointer on the player's plane, unless the pointer is on a control.
	///</summary>
	private bool Aim (Vector3 pointer) {
		foreach (GUITexture control in controls) {
			if (control != null && control.HitTest(pointer)) return false;
		}
		Ray ray = camera.ScreenPointToRay(pointer);
		PlayerShootControl.SHOOT_TARGET = ray.GetPoint((player.transform.position.x - ray.origin.x) / ray.direction.x);
		return true;
	}
}
