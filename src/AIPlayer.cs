/*
 * Gives an AI bike one of four random driver components when it starts, and plays a scream on
 * trigger entry when the Screams pref is nonzero.
 */
using UnityEngine;

[System.Serializable]
public class AIPlayer : MonoBehaviour
{
	public AudioSource scream;

	public virtual void Start()
	{
		// Same draw as Loader.RandomScream: each driver gets a quarter of the values
		float randomVal = UnityEngine.Random.value;
		// Ceil(4 × 0.3) = 2 picks RandomTurnAiDriver; a draw of exactly 0 gives 0, which the <= 1
		// test catches.
		int driver = (int)Mathf.Ceil(4f * randomVal);
		if (driver <= 1)
			gameObject.AddComponent(typeof(SimpleAiDriver));
		else if (driver == 2)
			gameObject.AddComponent(typeof(RandomTurnAiDriver));
		else if (driver == 3)
			gameObject.AddComponent(typeof(CautiousAiDriver));
		else
			gameObject.AddComponent(typeof(JumpingAiDriver));
	}

	public virtual void OnTriggerEnter()
	{
		if (PlayerPrefs.GetInt("Screams") != 0)
			scream.Play();
	}
}
