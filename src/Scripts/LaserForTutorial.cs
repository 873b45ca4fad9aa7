/*
 * At start it looks up the scene object named Tutorial 1 and keeps its Tutorial1 component in
 * tutorial.
 */
using UnityEngine;

[System.Serializable]
public class LaserForTutorial : MonoBehaviour {
	public Tutorial1 tutorial;
	
	
	public LaserForTutorial () {
	}
	
	public virtual void Start () {
		tutorial = (Tutorial1)GameObject.Find("Tutorial 1").GetComponent("Tutorial1");
	}
	
	public virtual void Update () {
	}
	public virtual void Main(){}
}
