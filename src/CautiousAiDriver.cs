/*
 * Each late update, subtracts this frame's travel from the front obstacle distance. When the
 * result is under frontChickenDistance, the bike turns away from a close side or picks a side at
 * random.
 */
using UnityEngine;

[System.Serializable]
public class CautiousAiDriver : MonoBehaviour
{
	public static float frontChickenDistance = 0.2f;
	public static float sideChickenDistance = 2.1f;

	private BikeScript bikeScript;

	public virtual void Start()
	{
		bikeScript = (BikeScript)GetComponent(typeof(BikeScript));
	}

	public virtual void LateUpdate()
	{
		float dist = bikeScript.FrontObstacleDistance();
		if (dist - Time.deltaTime * bikeScript.Speed() < frontChickenDistance)
		{
			float ld = bikeScript.LeftObstacleDistance();
			// The left side is checked first, so when both sides are close the bike turns right.
			if (ld <= sideChickenDistance)
			{
				bikeScript.TurnRight();
			}
			else
			{
				float rd = bikeScript.RightObstacleDistance();
				if (rd <= sideChickenDistance)
				{
					bikeScript.TurnLeft();
				}
				else
				{
					float randomVal = UnityEngine.Random.value;
					// Left is chosen with probability ld/(ld+rd); with ld 6 and rd 3 that is 2/3,
					// which favours the roomier side.
					float lp = ld / (ld + rd);
					if (randomVal <= lp)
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
	}
}
