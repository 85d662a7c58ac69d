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
		initialPosition = ((Component)this).transform.position;
		ghostRenderer.SetPosition(0, initialPosition);
		ghostRenderer.SetPosition(1, initialPosition);
		ghostRenderer.material = ((Component)this).renderer.material;
		((Component)this).transform.localScale = new Vector3(wallThickness, RuntimeServices.UnboxSingle(wallHeight), 0.5f * wallThickness);
		((Component)this).transform.Translate(0f, RuntimeServices.UnboxSingle(wallVerticalOffset), -0.25f * wallThickness);
		fade = false;
	}

	public virtual void Update()
	{
		if (fade)
		{
			float num = ((Component)this).transform.position.y - Time.deltaTime * fadeSpeed;
			Vector3 position = ((Component)this).transform.position;
			float y;
			position.y = y = num;
			Vector3 position2;
			((Component)this).transform.position = position2 = position;
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", ((Component)this).transform.position.y, RuntimeServices.InvokeUnaryOperator("op_UnaryNegation", WallScript.wallHeight))))
			{
				UnityEngine.Object.Destroy(ghost);
				UnityEngine.Object.Destroy(((Component)this).gameObject);
			}
		}
	}

	public virtual void SetPredecessor(object predecessor)
	{
		predecessorWall = (GameObject)RuntimeServices.Coerce(predecessor, typeof(GameObject));
	}

	public virtual void ChangeLength(object amount)
	{
		object obj = RuntimeServices.InvokeBinaryOperator("op_Addition", ((Component)this).transform.localScale.z, amount);
		object obj2 = obj;
		Vector3 localScale = ((Component)this).transform.localScale;
		float z;
		localScale.z = z = RuntimeServices.UnboxSingle(obj2);
		Vector3 localScale2;
		((Component)this).transform.localScale = localScale2 = localScale;
		((Component)this).transform.Translate(0f, 0f, RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", amount, (object)2)));
		obj2 = RuntimeServices.InvokeBinaryOperator("op_Multiply", obj, ((Component)this).transform.TransformDirection(new Vector3(0f, 0f, 1f)));
		ghostRenderer.SetPosition(1, (Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", initialPosition, obj2));
	}

	public virtual void SetToWallLayer()
	{
		((Component)this).gameObject.layer = 8;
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
