/*
 * Final portal of a tutorial stage. On first contact with the Player it removes the player,
 * explodes and raises the saved planet1_level to level. After one second it shows the end page
 * with planet1 as the menu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PortalTutorial3 : MonoBehaviour {
	private bool gone;
	public int level;
	public Transform portalExplode;
	public GameObject endPage;
	
	public PortalTutorial3 () {
		level = 3;
	}
	
	
	public virtual void Update () {
	}
	
	public virtual void OnTriggerEnter (Collider otherObject) {
		if(!gone && otherObject.tag == "Player") {
			GameObject.Destroy(otherObject.gameObject);
			StartCoroutine(DismissPortal());
		}
	}
	
	public virtual IEnumerator DismissPortal () {
		gone = true;
		GameObject.Instantiate(portalExplode, transform.position, transform.rotation);
		int savedLevel = PlayerPrefs.GetInt("planet1_level", 0);
		if(savedLevel < level) {
			PlayerPrefs.SetInt("planet1_level", level);
		}
		yield return new WaitForSeconds(1);
		GameObject.Destroy(this.gameObject);
		
		EndPage endScript = (EndPage)endPage.GetComponent("EndPage");
		// level defaults to 3. An instance set to 4 sends the end page to world, and any other
		// value sends it to tut_04.
		if(level == 4) {
			endScript.nextAction = "world";
		} else {
			endScript.nextAction = "tut_04";
		}
		endScript.menuAction = "planet1";
		endScript.level = 0;
		GameObject.Instantiate(endPage, new Vector3(0, 0, 0), Quaternion.identity);
	}
	public virtual void Main(){}
}
