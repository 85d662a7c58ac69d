/*
 * When the front obstacle is within aiChickenDistance, a fair coin picks which side to check. The
 * bike turns that way if that side's distance exceeds aiChickenDistance, and otherwise turns the
 * opposite way.
 */
using UnityEngine;

[System.Serializable]
public class RandomTurnAiDriver : MonoBehaviour
{
	public float aiChickenDistance;
	private BikeScript bikeScript;

	public RandomTurnAiDriver()
	{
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
			float randomVal = UnityEngine.Random.value;
			if (randomVal <= 0.5f)
			{
				dist = bikeScript.LeftObstacleDistance();
				if (dist > aiChickenDistance)
					bikeScript.TurnLeft();
				else
					bikeScript.TurnRight();
			}
			else
			{
				dist = bikeScript.RightObstacleDistance();
				if (dist > aiChickenDistance)
					bikeScript.TurnRight();
				else
					bikeScript.TurnLeft();
			}
		}
	}
}
