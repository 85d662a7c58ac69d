/*
 * Follows the human player's bike with a chase camera and draws that player's score, speedometer
 * and colour icons. Start places the camera ahead of the bike. LateUpdate first runs an intro
 * orbit, then each frame moves a lagging pivot, turns toward a look point and places the camera
 * behind the pivot. Once the target is gone, the camera retags itself, notifies the moderator
 * once, rises and turns toward the moderator's center of attention. OnGUI then fades a dark
 * overlay when the Humans preference is 2.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using Object = UnityEngine.Object;

[System.Serializable]
public class CameraScript : MonoBehaviour
{
	/// <summary>
	/// Slerp rates are multiplied by deltaTime, so the fraction of the turn taken each frame grows
	/// with frame time.
	/// </summary>
	public static float cameraAngularSpeed = 5.0f;
	public static float deathCameraAngularSpeed = 2.5f;
	public static float pivotAltitude = 2.5f;
	public static float pivotDesiredHorizontalDistance = 0.15f;
	public static float pivotLength = 4.5f;
	public static float deathCameraAltitude = 50.0f;
	public static float scoreIncrementSpeed = 3;
	public static float tickSpeed = 5.0f;

	public GameObject target;
	public ScoreManager scoreManager;
	/// <summary>
	/// Lagging point the camera orbits; only x and z are smoothed, and y stays at pivotAltitude.
	/// </summary>
	private Vector3 pivotPosition;
	private BikeScript bikeScript;
	public GameModerator moderator;
	public bool initialCameraWork;
	public Texture2D hudTexture;
	public Rect pinkBox;
	public Texture2D pinkIcon;
	public Rect greenBox;
	public Texture2D greenIcon;
	public Rect yellowBox;
	public Texture2D yellowIcon;
	public Rect blueBox;
	public Texture2D blueIcon;
	private string targetName;
	public bool triggerSloMo;
	private float accumulatedAngle;
	public float initialCameraAngularSpeed;
	public GUISkin guiSkin;
	public Texture2D blackTexture;
	public float blackTextureAlpha;
	private float lastDisplayedScore;
	public Rect scoreTextRect;
	public Rect scoreRect;
	public Texture2D[] pinkTicks;
	public Texture2D[] greenTicks;
	public Texture2D[] yellowTicks;
	public Texture2D[] blueTicks;
	private Texture2D[] speedometerTicks;
	/// <summary>
	/// Fractional tick count, eased toward its target so the gauge moves at tickSpeed ticks per
	/// second.
	/// </summary>
	private float currentTicks;

	public CameraScript()
	{
		initialCameraAngularSpeed = 1.1f;
		triggerSloMo = true;
	}

	public virtual void Start()
	{
		// OnGUI reads this tag to decide on the fade; LateUpdate changes it to Death Human after a
		// crash.
		tag = "Human";
		blackTextureAlpha = 0;
		bikeScript = (BikeScript)target.GetComponent("BikeScript");
		moderator = (GameModerator)GameObject.Find("Moderator").GetComponent("GameModerator");
		lastDisplayedScore = 0;
		InitialPosition();
		initialCameraWork = true;

		targetName = bikeScript.bikeName;

		// Only the names Pink, Green, Yellow and Blue select a tick array.
		if (targetName == "Pink")
		{
			speedometerTicks = pinkTicks;
		}

		if (targetName == "Green")
		{
			speedometerTicks = greenTicks;
		}

		if (targetName == "Yellow")
		{
			speedometerTicks = yellowTicks;
		}

		if (targetName == "Blue")
		{
			speedometerTicks = blueTicks;
		}
	}

	public virtual string TargetName()
	{
		return targetName;
	}

	public virtual Vector3 TargetPosition()
	{
		return target.transform.position;
	}

	public virtual void SetSpeedometerOffset(float offset)
	{
	}

	/// <summary>
	/// A point a short distance behind the bike's rotation fixed point, flattened to x,z for the
	/// pivot smoothing.
	/// </summary>
	private Vector2 SweetPoint2()
	{
		Vector3 a = bikeScript.BikeRearDirection();
		Vector3 n = bikeScript.RotationFixedPoint() + a * pivotDesiredHorizontalDistance;
		return new Vector2(n.x, n.z);
	}

	private Vector3 SweetPoint3()
	{
		Vector3 a = bikeScript.BikeRearDirection();
		Vector3 n = bikeScript.RotationFixedPoint() + a * pivotDesiredHorizontalDistance;
		n.y = pivotAltitude;
		return n;
	}

	private void InitialPosition()
	{
		Vector3 a = bikeScript.BikeForwardDirection();
		a.Normalize();
		Vector3 n = SweetPoint3() + a * pivotLength;
		n.y = pivotAltitude;
		transform.position = n;
		transform.LookAt(TargetFixedRotationPosition());
	}

	public virtual Vector3 TargetFixedRotationPosition()
	{
		return bikeScript.RotationFixedPoint();
	}

	/// <summary>
	/// Returns 0 once the target is destroyed.
	/// </summary>
	public virtual float TargetSpeed()
	{
		if (!target)
		{
			return 0;
		}
		return bikeScript.Speed();
	}

	public virtual Vector3 TargetVelocity()
	{
		return bikeScript.Velocity();
	}

	public virtual Vector2 TargetVelocity2()
	{
		Vector3 v = TargetVelocity();
		return new Vector2(v.x, v.z);
	}

	private void MovePivot()
	{
		Vector2 m = new Vector2(pivotPosition.x, pivotPosition.z);
		// The gap to the sweet point shrinks by a factor of 1/(1+dt), and the bike's ground
		// velocity·dt is added so the pivot keeps pace. At dt 0.02 the gap closes by about 2% per
		// frame.
		m = (m + SweetPoint2() * Time.deltaTime) / (1 + Time.deltaTime) + TargetVelocity2() * Time.deltaTime;
		pivotPosition = new Vector3(m.x, pivotAltitude, m.y);
	}

	private void RotatePivot()
	{
		// Aims from the sweet point rather than from the camera. Slerp at 5·dt turns a tenth of
		// the way at 50 fps.
		Vector3 a = WhereToLookAt() - SweetPoint3();
		Quaternion r = Quaternion.LookRotation(a);
		Quaternion s = transform.rotation;
		transform.rotation = Quaternion.Slerp(s, r, cameraAngularSpeed * Time.deltaTime);
	}

	private void PlaceCamera()
	{
		// Uses the rotation just set by RotatePivot, so that call must come first.
		Vector3 n = transform.TransformDirection(-Vector3.forward);
		n *= pivotLength;
		transform.position = pivotPosition + n;
	}

	public virtual Vector3 WhereToLookAt()
	{
		RaycastHit a = bikeScript.FrontObstacleRaycastHit();
		Vector3 n = a.point;
		// Blends 90% of the bike's fixed point with 10% of the front raycast hit point.
		return TargetFixedRotationPosition() * 0.9f + n * 0.1f;
	}

	private void InitialCameraWork()
	{
		pivotPosition = SweetPoint3();
		accumulatedAngle += Time.deltaTime * initialCameraAngularSpeed;
		// The intro ends after about 2.36 radians; at 1.1 per second this takes a little over two
		// seconds.
		if (accumulatedAngle >= 2.3561945f)
			initialCameraWork = false;
		Vector3 a = transform.TransformDirection(
			-new Vector3(Mathf.Sin(Time.deltaTime * initialCameraAngularSpeed), 0, Mathf.Cos(Time.deltaTime * initialCameraAngularSpeed)));
		transform.position = pivotPosition + a * pivotLength;
		transform.LookAt(pivotPosition);
	}

	public virtual void LateUpdate()
	{
		// A destroyed target tests false, which switches to the death camera.
		if (target)
			if (initialCameraWork)
				InitialCameraWork();
			else
			{
				MovePivot();
				RotatePivot();
				PlaceCamera();
			}
		else
		{
			tag = "Death Human";

			// The flag makes HumanCrashed fire only on the first frame without a target.
			if (triggerSloMo)
			{
				moderator.HumanCrashed();
				triggerSloMo = false;
			}

			DeathMove();
			DeathRotate();
		}
	}

	private void DeathMove()
	{
		// Rises one unit per second until it reaches deathCameraAltitude.
		if (transform.position.y < deathCameraAltitude)
		{
			Vector3 position = transform.position;
			position.y += Time.deltaTime;
			transform.position = position;
		}
	}

	private void DeathRotate()
	{
		Vector3 a = moderator.CenterOfAttention() - transform.position;
		Quaternion r = Quaternion.LookRotation(a);
		Quaternion s = transform.rotation;
		transform.rotation = Quaternion.Slerp(s, r, deathCameraAngularSpeed * Time.deltaTime);
	}

	public virtual void OnGUI()
	{
		GUI.skin = guiSkin;
		DisplayScore();
		DrawSpeedometer();
		DrawHUD();

		// Alpha rises by dt/9 per call until it is clamped at 1, and the overlay is drawn at 75%
		// of that value.
		if (tag == "Death Human" && PlayerPrefs.GetInt("Humans") == 2)
		{
			if (blackTextureAlpha < 1)
			{
				blackTextureAlpha += Time.deltaTime / 9;
			}
			else
			{
				blackTextureAlpha = 1;
			}

			Color color = GUI.color;
			color.a = blackTextureAlpha * 0.75f;
			GUI.color = color;
			// The top edge converts the camera's bottom-origin pixelRect into GUI's top-origin
			// coordinates; the same expression places every HUD element.
			GUI.DrawTexture(new Rect(0.0f, Screen.height - camera.pixelHeight - camera.pixelRect.y, Screen.width, Screen.height / 2), blackTexture);
		}
	}

	/// <summary>
	/// Is 1 before any fade and 0 once the overlay is fully dark.
	/// </summary>
	public virtual float FadingAlpha()
	{
		return 1 - blackTextureAlpha;
	}

	private void DrawHUD()
	{
		var cameraHud = new Rect(0.0f, Screen.height - camera.pixelHeight - camera.pixelRect.y, 1024f, 256f);
		GUI.DrawTexture(cameraHud, hudTexture);

		var boolColorMap = GameModerator.boolColorMap;

		// Each icon is drawn only when its flag in boolColorMap is true; the icons sit at fixed x
		// positions 89 pixels apart.
		if (RuntimeServices.ToBool(boolColorMap["Pink"]))
		{
			pinkBox = new Rect(186, Screen.height - camera.pixelHeight - camera.pixelRect.y + 14.5f, 64, 64);
			GUI.DrawTexture(pinkBox, pinkIcon);
		}

		if (RuntimeServices.ToBool(boolColorMap["Green"]))
		{
			greenBox = new Rect(275, Screen.height - camera.pixelHeight - camera.pixelRect.y + 14.5f, 64, 64);
			GUI.DrawTexture(greenBox, greenIcon);
		}

		if (RuntimeServices.ToBool(boolColorMap["Yellow"]))
		{
			yellowBox = new Rect(364, Screen.height - camera.pixelHeight - camera.pixelRect.y + 14.5f, 64, 64);
			GUI.DrawTexture(yellowBox, yellowIcon);
		}

		if (RuntimeServices.ToBool(boolColorMap["Blue"]))
		{
			blueBox = new Rect(453, Screen.height - camera.pixelHeight - camera.pixelRect.y + 14.5f, 64, 64);
			GUI.DrawTexture(blueBox, blueIcon);
		}
	}

	private void DisplayScore()
	{
		if (scoreManager)
		{
			int score;

			float scoreIncrementFactor;
			// Once the final score is ready, the counter climbs 10.11 times faster. Steps are
			// taken per OnGUI call and are not scaled by time.
			if (scoreManager.FinalScoreReady())
			{
				score = (int)scoreManager.FinalScore();
				scoreIncrementFactor = 10.11f;
			}
			else
			{
				score = (int)scoreManager.Score();
				scoreIncrementFactor = 1;
			}

			// Counts the displayed value up and clamps it at the score; at 3 per call, going from
			// 0 to 100 takes 34 calls. If the score is lower, it is shown directly.
			if (lastDisplayedScore < score)
			{
				lastDisplayedScore += scoreIncrementSpeed * scoreIncrementFactor; //10.11 as final score factor

				if (lastDisplayedScore > score)
				{
					lastDisplayedScore = score;
				}

				score = (int)lastDisplayedScore;
			}

			scoreTextRect = new Rect(570, Screen.height - camera.pixelHeight - camera.pixelRect.y + 26, 95, 46);
			scoreRect = new Rect(672, Screen.height - camera.pixelHeight - camera.pixelRect.y + 26, 138, 46);

			GUI.Label(scoreTextRect, "Score");
			// The format groups thousands and prints 0 for zero.
			GUI.Label(scoreRect, score.ToString("#,0"));
		}
		else
		{
			Debug.Log("No score manager for this camera!");
		}
	}

	private void DrawSpeedometer()
	{
		// The shared skin's font is set to 20 for the number, lowered to 11 for the unit, and set
		// again here on the next call.
		GUI.skin.box.fontSize = 20;
		var ticksRect = new Rect(0.0f, Screen.height - camera.pixelRect.y - camera.pixelHeight, 128f, 256f);
		var numberRect = new Rect(0.0f, Screen.height - camera.pixelHeight - camera.pixelRect.y, 100f, 200f);
		var unitRect = new Rect(11f, Screen.height - camera.pixelHeight - camera.pixelRect.y + 55, 100f, 100f);

		if (target)
		{
			// The number is speed times 3.6 for the Km/h label, while the tick gauge follows
			// acceleration output instead.
			var speed = 3.6f * TargetSpeed();
			// Uses half the ratio of acceleration output to base acceleration plus an offset,
			// capped at 1 from above only.
			var accelerationFactor = (0.5f * bikeScript.AccelerationOutput()) / BikeScript.bikeBaseAcceleration + 0.36666667f;
			if (accelerationFactor > 1)
			{
				accelerationFactor = 1;
			}

			// For example, 12 tick images and a factor of 0.5 give a target of 6.
			var nextTicksNum = (int)(speedometerTicks.Length * accelerationFactor);

			// Moves toward the target at tickSpeed per second and clamps so it never overshoots.
			if (currentTicks < nextTicksNum)
			{
				currentTicks += tickSpeed * Time.deltaTime;
				if (currentTicks > nextTicksNum)
				{
					currentTicks = nextTicksNum;
				}
			}
			else
			{
				currentTicks -= tickSpeed * Time.deltaTime;
				if (currentTicks < nextTicksNum)
				{
					currentTicks = nextTicksNum;
				}
			}

			nextTicksNum = (int)currentTicks; //get int value
			// At least one tick is drawn, because the array is indexed at count − 1.
			if (nextTicksNum < 1)
			{
				nextTicksNum = 1;
			}

			GUI.DrawTexture(ticksRect, speedometerTicks[nextTicksNum - 1]);
			// "#.0" drops the leading zero, so 0.5 shows as .5.
			GUI.Box(numberRect, speed.ToString("#.0\n"));

			GUI.skin.box.fontSize = 11;
			GUI.Box(unitRect, "Km/h");
		}
	}
}
