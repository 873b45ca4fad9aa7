/*
 * Moves a laser projectile forward every frame and destroys it once it strays more than
 * maxDistance along world z from its wake-up point. On trigger contact it acts on the other
 * collider's tag: it explodes, and for some tags it also messages the target or plays a sound.
 */
using UnityEngine;

[System.Serializable]
public class LaserUpdate : MonoBehaviour {
  
  public float speed;
  public float startZ;
  public float maxDistance;
  public Transform explosionPrefab;
  public AudioClip soundHitWall;
  public AudioClip soundHitEnemy;

  /// <summary>
  /// Inspector values override these defaults, because Unity deserializes fields after
  /// construction.
  /// </summary>
  public LaserUpdate() {
    speed = 1;
    maxDistance = 1;
  }
  
  public virtual void Awake () {
    startZ = transform.position.z;
  }

  public virtual void Update () {
    transform.Translate(Vector3.forward * speed * Time.deltaTime);
    // Only world z is measured, so sideways travel never counts. For example, with startZ 0 and
    // maxDistance 1, the laser is removed once z passes 1.
    if (Mathf.Abs(transform.position.z - startZ) > maxDistance) {
      Destroy(gameObject);
    }
  }

  //Collision
  public virtual void OnTriggerEnter (Collider otherObject) {
      if( otherObject.tag == "Enemy" ) {
          //Destroy Laser
          DestroyLaser();
          
          otherObject.SendMessage("WeaponInfo", transform,SendMessageOptions.DontRequireReceiver);
          // Unlike WeaponInfo, IsHit requires a receiver, so Unity logs an error if the Enemy
          // object has no such method.
          otherObject.SendMessage("IsHit",1);
          AudioSource.PlayClipAtPoint(soundHitEnemy, transform.position);
      }
      else if( otherObject.tag == "Ground" )  {
          DestroyLaser();
      }
      else if( otherObject.tag == "Wall" )  {
          DestroyLaser();
          AudioSource.PlayClipAtPoint(soundHitWall, transform.position);
      }
      else if( otherObject.tag == "Keys" )  {
          DestroyLaser();
          otherObject.SendMessage("IsHit",1);
      }
  }

  /// <summary>
  /// Destroy is deferred to the end of the frame, so reading transform afterwards still works. The
  /// explosion appears at a fixed offset: a laser at (0,0,10) spawns one at about
  /// (0.127,0.205,10.097).
  /// </summary>
  public virtual void DestroyLaser() {
    //Destroy Laser
    Destroy(this.gameObject);
    
    //Create explosion
    Vector3 explosionPosition = transform.position + new Vector3(0.1273098f,0.2046542f,0.09707741f);
    Instantiate(explosionPrefab, explosionPosition, Quaternion.identity);
  }
  
  public virtual void OnCollisionEnter () {
    Debug.Log("Collision Enter");
  }
}
