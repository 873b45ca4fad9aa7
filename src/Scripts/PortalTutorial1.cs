/*
 * A tutorial portal that the Player triggers, and the gone flag lets it act only once. An ordinary
 * portal sets the tutorial's step to its own step, speeds up its particle spiral and disappears
 * after two seconds. The last portal explodes, shows the end page pointing to tut_02, unlocks
 * planet1 level 1 and removes itself and the player.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PortalTutorial1 : MonoBehaviour {
	public Tutorial1 tutorial;
	private ParticleSpiralEffect spiralEffect;
	private bool gone;
	public int step;
	public bool lastPortal;
	public Transform portalExplode;
	
	public Transform endPage;
	
	public PortalTutorial1 () {
		
	}
	
	public virtual void Awake () {
		spiralEffect = (ParticleSpiralEffect)gameObject.GetComponent("ParticleSpiralEffect");
	}
	
	
	public virtual void Update () {
	}
	
	public virtual IEnumerator OnTriggerEnter (Collider otherObject) {
		if(!gone && otherObject.tag == "Player") {
			gone = true;
			if(lastPortal) {
				GameObject.Instantiate(portalExplode, transform.position, transform.rotation);
				
				EndPage endScript = (EndPage)endPage.GetComponent("EndPage");
				endScript.nextAction = "tut_02";
				endScript.menuAction = "planet1";
				endScript.level = 0;
				GameObject.Instantiate(endPage, new Vector3(0, 0, 0), Quaternion.identity);
				
				int savedLevel = PlayerPrefs.GetInt("planet1_level", 0);
				// The saved level is only raised, never lowered.
				if(savedLevel < 1) {
					PlayerPrefs.SetInt("planet1_level", 1);
				}
				GameObject.Destroy(this.gameObject);
				GameObject.Destroy(otherObject.gameObject);
			}else{
				tutorial.step = step;
				spiralEffect.spawnRate = 100;
				yield return new WaitForSeconds(2);
				GameObject.Destroy(this.gameObject);
			}
		}
	}
	public virtual void Main(){}
}
