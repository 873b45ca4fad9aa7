/*
 * End portal of the second tutorial. The Player passes only with a Score.SCORE of at least 10;
 * otherwise the info text shows for three seconds. Passing removes the player, explodes the portal
 * and unlocks planet1 level 2. A second later it shows the end page leading to tut_03.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PortalTutorial2 : MonoBehaviour {
	private ParticleSpiralEffect spiralEffect;
	private bool gone;
	public Transform portalExplode;
	public Tutorial2 tutorial;
	public GUIText info;
	public GameObject endPage;
	public Font bigFont;
	
	public PortalTutorial2 () {
	}
	
	public virtual void Awake () {
		spiralEffect = (ParticleSpiralEffect)gameObject.GetComponent("ParticleSpiralEffect");
		// Font size is 4% of screen height, e.g. 43 on a 1080-pixel screen.
		info.fontSize = (int)(Screen.height * 0.04f);
		info.text = MyString.STRING106;
	}
	
	
	public virtual void Update () {
	}
	
	public virtual IEnumerator OnTriggerEnter (Collider otherObject) {
		if(!gone && otherObject.tag == "Player") {
			if(Score.SCORE >= 10) {
				GameObject.Destroy(otherObject.gameObject);
				// gone is set only in DismissPortal, so a player who is refused can trigger the
				// message again.
				StartCoroutine(DismissPortal());
			}else{
				info.guiText.enabled = true;
				yield return new WaitForSeconds(3);
				info.guiText.enabled = false;
			}
		}
	}
	
	public virtual IEnumerator DismissPortal () {
		gone = true;
		GameObject.Instantiate(portalExplode, transform.position, transform.rotation);
		int savedLevel = PlayerPrefs.GetInt("planet1_level", 0);
		if(savedLevel < 2) {
			PlayerPrefs.SetInt("planet1_level", 2);
		}
		yield return new WaitForSeconds(1);
		GameObject.Destroy(this.gameObject);
		
		EndPage endScript = (EndPage)endPage.GetComponent("EndPage");
		endScript.nextAction = "tut_03";
		endScript.menuAction = "planet1";
		endScript.level = 0;
		GameObject.Instantiate(endPage, new Vector3(0, 0, 0), Quaternion.identity);
	}
	public virtual void Main(){}
}
