/*
 * Hits the player once per activation: on contact it switches its own object off, spawns an
 * explosion on its bounds nearest the player and sends IsHit with 1 damage.
 */
using UnityEngine;
public class IcemanAttackUpdate : MonoBehaviour
{
    public Transform explode;
    public IcemanAttackUpdate()
    {
    }
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
    public virtual void OnTriggerStay(Collider otherObject)
    {
        if (otherObject.tag == "Player")
        {
            Debug.Log("Hit player");
            // Deactivating ends further OnTriggerStay calls until the object is switched on again,
            // so one contact deals one hit.
            this.gameObject.active = false;
            Vector3 hitPoint = this.collider.ClosestPointOnBounds(otherObject.transform.position);
            Instantiate(this.explode, hitPoint, this.transform.rotation);
            otherObject.SendMessage("IsHit", 1);
        }
    }
    public virtual void OnTriggerEnter(Collider otherObject)
    {
        if (otherObject.tag == "Player")
            Debug.Log("Hit Player, enter");
    }
    public void Main()
    {
    }
}
