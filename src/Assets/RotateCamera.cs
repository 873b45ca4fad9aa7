using UnityEngine;

/// <summary>
/// Spins about the local up axis at speed degrees per second, independent of frame rate.
/// </summary>
[System.Serializable]
public class RotateCamera : MonoBehaviour {
	///<summary>
	///Rotation speed.
	///</summary>
	public int speed=1;
	
	///<summary>
	///Stop rotation.
	///</summary>
	public bool stop=false;
	
	///<summary>
	///Roatation
	///</summary>
	public virtual void Update() {
		//Rotate.
		if(!stop)
			transform.Rotate(Vector3.up*speed*Time.deltaTime);
	}
	
	public virtual void Main() {
		
	}
}
