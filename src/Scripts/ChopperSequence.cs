/*
 * Scripted chopper movement: at start it sets the chopper's state to 1 and sends it to z -15, then
 * five seconds later to z -10.
 */
using UnityEngine;

[System.Serializable]
public class ChopperSequence : MonoBehaviour {
	public ChopperBrownUpdate chopper1;
	
	public ChopperSequence () {
	}
	
	public virtual void Start () {
		chopper1.state = 1;
		chopper1.MoveTo(new Vector3(0, 3.5f, -15));
		Invoke("Test", 5);
	}
	
	public virtual void Test() {
		chopper1.MoveTo(new Vector3(0, 3.5f, -10));
	}
	
	public virtual void Update () {
	}
	public virtual void Main(){}
}
