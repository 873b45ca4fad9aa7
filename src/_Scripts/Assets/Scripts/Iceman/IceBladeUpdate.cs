/*
 * Makes a spawned ice blade rise from zero height to yScale over growTime seconds, then wait
 * lifeTime seconds before spawning an explosion and destroying itself. A spawner can set all three
 * fields right after Instantiate, because Start runs before the first Update.
 */
using UnityEngine;
public class IceBladeUpdate : MonoBehaviour
{
    public float yScale;
    public float lifeTime;
    public float growTime;
    public Transform explode;
    private bool isGrowing;
    public IceBladeUpdate()
    {
        yScale = 1;
        lifeTime = 2;
        growTime = 1;
    }
    public virtual void Start()
    {
        this.isGrowing = true;
        Vector3 scale = this.transform.localScale;
        scale.y = 0;
        this.transform.localScale = scale;
    }
    public virtual void Update()
    {
        if (this.isGrowing)
        {
            Vector3 scale = this.transform.localScale;
            // Grows by yScale per growTime seconds; the last step is not clamped, so y can end
            // slightly above yScale.
            scale.y += this.yScale * Time.deltaTime / this.growTime;
            this.transform.localScale = scale;
            if (!(this.transform.localScale.y < this.yScale))
                this.isGrowing = false;
        }
        else
        {
            this.lifeTime -= Time.deltaTime;
            if (!(this.lifeTime > 0))
            {
                Instantiate(this.explode, this.transform.position, this.transform.rotation);
                Destroy(this.gameObject);
            }
        }
    }
    public void Main()
    {
    }
}
