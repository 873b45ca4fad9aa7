/*
 * Sets the static life count to 3, or 4 when stored "life" is 1, and shows it as "x N" each frame.
 */
using UnityEngine;

[System.Serializable]
public class Health : MonoBehaviour
{
    [System.NonSerialized]
    public static float HEALTH;

    public virtual void Awake()
    {
        HEALTH = 3;

        if(PlayerPrefs.GetInt("life") == 1) HEALTH+=1;
    }

    // Update is called once per frame
    public virtual void Update ()
    {
        
        this.guiText.text = "x " + HEALTH;
        
    }
}
