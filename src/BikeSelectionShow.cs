/*
 * Spins a bike model slowly about its vertical axis. After Jump is called, it lifts the bike along
 * a parabola above its starting height until it lands there again. Jump sets the upward speed, and
 * Update advances the arc each frame.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[System.Serializable]
public class BikeSelectionShow : MonoBehaviour
{
	public float rotationSpeed;
	private bool jumping;
	private float jumpingHeight;
	private float verticalSpeed;
	private float jumpingSpeed;
	private float bikeGravity;
	private float originalHeight;

	public BikeSelectionShow()
	{
		rotationSpeed = 0.075f;
	}

	public virtual void Start()
	{
		originalHeight = transform.position.y;
		verticalSpeed = 0;
	}

	public virtual void Update()
	{
		transform.Rotate(0, rotationSpeed * Time.deltaTime, 0);

		if (jumping)
			JumpUpdate();
	}

	public virtual void Jump()
	{
		if (jumping == false)
		{
			jumping = true;
			verticalSpeed = jumpingSpeed;
		}
	}

	private void JumpUpdate()
	{
		float deltaTime = Time.deltaTime;
		// Adds v·dt + g·dt²/2 to the height; bikeGravity is negative, so the height rises and then
		// falls.
		jumpingHeight += verticalSpeed * deltaTime + deltaTime * deltaTime * (bikeGravity / 2.0f); //Formula de variacion de posicion en el tiempo

		if (jumpingHeight <= 0)
		{
			jumping = false;
			jumpingHeight = 0;
			verticalSpeed = 0;

			Vector3 position = transform.position;
			position.y = originalHeight;
			transform.position = position;
		}
		else
		{
			verticalSpeed = verticalSpeed + bikeGravity * deltaTime;
			Vector3 position = transform.position;
			position.y = originalHeight + jumpingHeight;
			transform.position = position;
		}
	}

	private void SetJumpSpeed(int jumpLevel)
	{
		float speedFactor = jumpLevel;
		speedFactor *= 1.0f / 3.0f;
		jumpingSpeed = PlayerPrefs.GetFloat("JumpSpeed") * speedFactor;
		// Gravity is chosen so the apex height v²/(2|g|) is always 1.764, whatever the speed;
		// jumpLevel 3 uses the full JumpSpeed preference.
		bikeGravity = -(jumpingSpeed * jumpingSpeed) / (2.0f * 1.764f);
	}
}
