/*
 * Ends a level when the player enters the trigger: it destroys the player, spawns the explosion,
 * raises the saved planet2_level record to this level, and a second later removes the portal and
 * shows the end page.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PortalLevel : MonoBehaviour {
	private bool gone;
	public int level;
	public string nextAction;
	public Transform portalExplode;
	public GameObject endPage;
	
	public virtual void OnTriggerEnter (Collider otherObject) {
		if(!gone && otherObject.tag == "Player") {
			GameObject.Destroy(otherObject.gameObject);
			StartCoroutine(DismissPortal());
		}
	}
	
	public virtual IEnumerator DismissPortal () {
		// This is set before the one-second wait, so a later trigger entry doesn't start a second
		// run.
		gone = true;
		GameObject.Instantiate(portalExplode, transform.position, transform.rotation);
		int savedLevel = PlayerPrefs.GetInt("planet2_level", 0);
		if(savedLevel < level) {
			PlayerPrefs.SetInt("planet2_level", level);
		}
		yield return new WaitForSeconds(1);
		GameObject.Destroy(this.gameObject);
		
		EndPage endScript = (EndPage)endPage.GetComponent("EndPage");
		endScript.nextAction = nextAction;
		endScript.menuAction = "planet2";
		endScript.level = level;
		GameObject.Instantiate(endPage, new Vector3(0, 0, 0), Quaternion.identity);
	}
}
