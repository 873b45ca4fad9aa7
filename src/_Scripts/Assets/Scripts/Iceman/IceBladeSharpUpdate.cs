/*
 * Damages the player on trigger contact with hitDamage through SendMessage, then spawns an
 * explosion at the blade and an impact at the player.
 */
using UnityEngine;
public class IceBladeSharpUpdate : MonoBehaviour
{
    public Transform explode;
    public Transform impact;
    public float hitDamage;
    public IceBladeSharpUpdate()
    {
        hitDamage = 1;
    }
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
    public virtual void OnTriggerEnter(Collider otherObject)
    {
        if (otherObject.tag == "Player")
        {
            Debug.Log("TriggerEnter: player is hit");
            otherObject.SendMessage("IsHit", this.hitDamage);
            Instantiate(this.explode, this.transform.position, this.transform.rotation);
            // The parent object is destroyed, so this trigger sits on a child of the blade that is
            // removed.
            Destroy(this.transform.parent.gameObject);
            Instantiate(this.impact, otherObject.transform.position, this.transform.rotation);
        }
    }
    public void Main()
    {
    }
}
