/*
 * Draws a green one-unit wire cube at this object's position in the Scene view.
 */
using UnityEngine;

[System.Serializable]
public class SpawnPoint : MonoBehaviour
{
    public SpawnPoint() {
    }

    public virtual void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(transform.position, Vector3.one);
    }
}
