/*
 * Copies the integer Sounds preference into the global listener volume whenever the two differ.
 */
using UnityEngine;

[System.Serializable]
public class AudioSwitch : MonoBehaviour
{
	public virtual void Update()
	{
		if (AudioListener.volume != PlayerPrefs.GetInt("Sounds"))
		{
			AudioListener.volume = PlayerPrefs.GetInt("Sounds");
		}
	}
}
