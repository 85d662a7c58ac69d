/*
 * Draws two buttons on each GUI pass: Restart loads scene 3, Menu loads scene 0.
 */
using UnityEngine;

[System.Serializable]
public class AIGameGUI : MonoBehaviour
{
	public virtual void OnGUI()
	{
		if (GUI.Button(new Rect(10, 10, 200, 100), "Restart"))
			Application.LoadLevel(3);
		if (GUI.Button(new Rect(10, 120, 200, 100), "Menu"))
			Application.LoadLevel(0);
	}
}
