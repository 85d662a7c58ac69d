/*
 * Destroys its game object at start unless the saved "Humans" preference is exactly two.
 */
using UnityEngine;

[System.Serializable]
public class TwoPlayerOnly : MonoBehaviour
{
    public TwoPlayerOnly() {
    }

    public virtual void Start()
    {
        if (PlayerPrefs.GetInt("Humans") != 2)
        {
            Object.Destroy(gameObject);
        }
    }
}
