/*
 * Near a front obstacle, after subtracting this frame's travel, the AI jumps with chance
 * wantToJumpChance. Otherwise, outside frontChickenDistance, it jumps when both sides are close,
 * turns away from a single close side, or picks a side weighted by free space.
 */
using UnityEngine;

[System.Serializable]
public class JumpingAiDriver : MonoBehaviour
{
	public static float jumpDistance = 2.5f;
	public static float wantToJumpChance = 0.3f;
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
		if (dist - Time.deltaTime * bikeScript.Speed() <= jumpDistance)
		{
			float randomVal = UnityEngine.Random.value;
			if (randomVal <= wantToJumpChance)
			{
				bikeScript.Jump();
			}
			else if (dist - Time.deltaTime * bikeScript.Speed() > frontChickenDistance)
			{
				float ld = bikeScript.LeftObstacleDistance();
				float rd = bikeScript.RightObstacleDistance();

				bool left = false;
				bool right = false;
				if (ld <= sideChickenDistance) left = true;
				if (rd <= sideChickenDistance) right = true;
				if (left && right)
				{
					bikeScript.Jump();
				}
				else if (left)
				{
					bikeScript.TurnRight();
				}
				else if (right)
				{
					bikeScript.TurnLeft();
				}
				else
				{
					randomVal = UnityEngine.Random.value;
					// With ld 6 and rd 3, left is picked two times in three.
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
