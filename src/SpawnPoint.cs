using UnityEngine;

[System.Serializable]
public class SpawnPoint : MonoBehaviour
{
    public SpawnPoint() {
    }

    public virtual void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(((Component) this).transform.position, new Vector3(1.0f, 1.0f, 1.0f));
    }

    public virtual void Main()
    {
    }
}
