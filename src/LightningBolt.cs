/*
 * The spark a bike throws at a nearby wall. BikeScript spawns one at each rear corner, parents it
 * to the bike, sets target to the point the side ray hit and calls EnableLight with the wall bonus
 * as intensity, or DisableLight when there is no wall close enough.
 */
using UnityEngine;

[System.Serializable]
public class LightningBolt : MonoBehaviour {
    public Vector3 target;
    private LineRenderer lineRenderer;

    public virtual void  Awake (){
        lineRenderer = GetComponent(typeof(LineRenderer)) as LineRenderer;
        lineRenderer.SetVertexCount(2);
        lineRenderer.enabled = false;
    }

    /// <summary>
    /// Draws the line from the bolt, which rides along with the bike, to target; intensity (0 to 1)
    /// is its opacity.
    /// </summary>
    public virtual void  EnableLight ( float intensity  ){
        Color boltColor = lineRenderer.material.color;
        boltColor.a = intensity;
        lineRenderer.material.color = boltColor;
        lineRenderer.SetPosition(0, transform.position);
        lineRenderer.SetPosition(1, target);
        lineRenderer.enabled = true;
    }

    public virtual void  DisableLight (){
        lineRenderer.enabled = false;
    }
}
