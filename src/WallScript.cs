/*
 * Drives one light-wall segment and its line-drawn ghost. Awake clones the ghost prefab, Start
 * sizes the wall from the static thickness and the wallHeight and wallVerticalOffset values, which
 * must be set before walls start, and ChangeLength stretches it forward while moving the ghost's
 * far end. StartFading flags this segment and, through predecessorWall, each earlier one in the
 * chain; Update then sinks each until it is below -wallHeight and destroys it with its ghost.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class WallScript : MonoBehaviour
{
	public static float wallThickness = 0.08f;
	public static float fadeSpeed = 0.85f;
	public static object wallHeight;
	public static object wallVerticalOffset;
	private Vector3 initialPosition;
	public GameObject ghost;
	private LineRenderer ghostRenderer;
    private GameObject predecessorWall;
	private bool fade;

    public virtual void Awake()
	{
		ghost = (GameObject)UnityEngine.Object.Instantiate(ghost, ((Component)this).transform.position, ((Component)this).transform.rotation);
		ghostRenderer = (LineRenderer)ghost.GetComponent<LineRenderer>();
		ghostRenderer.SetVertexCount(2);
	}

	public virtual void Start()
	{
		initialPosition = transform.position;
		ghostRenderer.SetPosition(0, initialPosition);
		ghostRenderer.SetPosition(1, initialPosition);
		ghostRenderer.material = renderer.material;
		transform.localScale = new Vector3(wallThickness, RuntimeServices.UnboxSingle(wallHeight), 0.5f * wallThickness);
		// initialPosition is captured before this shift, so the ghost line starts at the spawn
		// position.
		transform.Translate(0f, RuntimeServices.UnboxSingle(wallVerticalOffset), -0.25f * wallThickness);
		fade = false;
	}

	public virtual void Update()
	{
		if (fade)
		{
			Vector3 position = transform.position;
			position.y -= Time.deltaTime * fadeSpeed;
			transform.position = position;
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", transform.position.y, RuntimeServices.InvokeUnaryOperator("op_UnaryNegation", wallHeight))))
			{
				UnityEngine.Object.Destroy(ghost);
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}

	public virtual void SetPredecessor(object predecessor)
	{
		predecessorWall = (GameObject)RuntimeServices.Coerce(predecessor, typeof(GameObject));
	}

	public virtual void ChangeLength(object amount)
	{
		object length = RuntimeServices.InvokeBinaryOperator("op_Addition", transform.localScale.z, amount);
		Vector3 localScale = transform.localScale;
		localScale.z = RuntimeServices.UnboxSingle(length);
		transform.localScale = localScale;
		// Scale grows around the center, so moving forward by half the added length keeps the back
		// end in place; a z of 0.04 plus 1 becomes 1.04, shifted forward 0.5.
		transform.Translate(0f, 0f, RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", amount, 2)));
		object span = RuntimeServices.InvokeBinaryOperator("op_Multiply", length, transform.TransformDirection(Vector3.forward));
		ghostRenderer.SetPosition(1, (Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", initialPosition, span));
	}

	public virtual void SetToWallLayer()
	{
		gameObject.layer = 8;
		// Moves the segment to layer 8; disabling stops Update until StartFading enables it again.
		base.enabled = false;
	}

	public virtual void StartFading()
	{
		fade = true;
		base.enabled = true;
		if (this.predecessorWall != null)
		{
			object component = this.predecessorWall.GetComponent("WallScript");
			UnityRuntimeServices.Invoke(component, "StartFading", new object[0], typeof(MonoBehaviour));
		}
	}

	public virtual Component PredecessorScript()
	{
        return this.predecessorWall ? predecessorWall.GetComponent("WallScript") : null;
    }

	public virtual Vector3 InitialPosition()
	{
		return initialPosition;
	}
}
