/*
 * A left click landing on this object's GUI texture creates the pausePage prefab at position (0.5,
 * 0.5, 0).
 */
using UnityEngine;

[System.Serializable]
public class Pause : MonoBehaviour
{
    public Transform pausePage;
    
    public virtual void Update ()
    {
        
        if(Input.GetMouseButtonDown(0))
        {
            if(guiTexture.HitTest(Input.mousePosition))
            {
                Instantiate(pausePage, new Vector3(0.5f, 0.5f, 0), Quaternion.identity);   
            }
        }
    }
}
