/*
 * When the front obstacle is within aiChickenDistance, turns toward the side reporting the larger
 * obstacle distance.
 */
using UnityEngine;

[System.Serializable]
public class SimpleAiDriver : MonoBehaviour
{
	public float aiChickenDistance;
	private BikeScript bikeScript;

	public SimpleAiDriver()
	{
		// A public default that the inspector can override.
		aiChickenDistance = 1;
	}

	public virtual void Start()
	{
		bikeScript = (BikeScript)GetComponent(typeof(BikeScript));
	}

	public virtual void Update()
	{
		float dist = bikeScript.FrontObstacleDistance();
		if (dist <= aiChickenDistance)
		{
			float ld = bikeScript.LeftObstacleDistance();
			float rd = bikeScript.RightObstacleDistance();
			// Equal side distances turn right.
			if (ld > rd)
			{
				bikeScript.TurnLeft();
			}
			else
			{
				bikeScript.TurnRight();
			}
		}
	}
}
