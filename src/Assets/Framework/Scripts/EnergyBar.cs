/*
 * Scales its GUI texture's width to current out of max, while current refills at step per second
 * during repaint events until it reaches max.
 */
using UnityEngine;

[System.Serializable]
public class EnergyBar : MonoBehaviour
{
    private int maxWidth;
    public float max = 100;
    public float current = 100;
    public float step = 5;
    public float required = 20;

    public virtual void Start () {
        Init();
    }

    public virtual void Init() {
        // The width at Init is the full-bar width.
        maxWidth=(int)guiTexture.pixelInset.width;
    }

    public virtual void Update() {
        float width=maxWidth*current/max;

        Rect rect = guiTexture.pixelInset;
        rect.width = width;

        guiTexture.pixelInset=rect;
    }

    public virtual void OnGUI() {
        if (Event.current.type == EventType.Repaint && current < max) {

            current += step*Time.deltaTime;

            if (current > max) current = max;
        }
    }
}
