using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class HoveringCamera : MonoBehaviour
{
    public float radius;

    public float rotationSpeed;

    public float altitude;

    public HoveringCamera()
    {
        radius = 30f;
        rotationSpeed = 0.5f;
        altitude = 10f;
    }

    public virtual void Start()
    {
        transform.position = new Vector3(radius * Mathf.Sqrt(0.5f), altitude, radius * Mathf.Sqrt(0.5f));
        transform.LookAt(default(Vector3));
    }

    public virtual void Update()
    {
        var num = transform.position.x;
        var num2 = transform.position.z;
        var x = (Mathf.Cos(Time.deltaTime * rotationSpeed) * num) -
                (Mathf.Sin(Time.deltaTime * rotationSpeed) * num2);
        var z = (Mathf.Sin(Time.deltaTime * rotationSpeed) * num) +
                (Mathf.Cos(Time.deltaTime * rotationSpeed) * num2);
        transform.position = transform.position with {
            x = x
        };
        transform.position = transform.position with {
            z = z
        };
        dynamic gameObject = GameObject.Find("Moderator").GetComponent("GameModerator");
        Quaternion b = Quaternion.LookRotation(
            (Vector3)RuntimeServices.InvokeBinaryOperator(
                "op_Subtraction", gameObject.CenterOfAttention(), transform.position));
        var rotation = transform.rotation;
        transform.rotation = Quaternion.Slerp(rotation, b, Time.deltaTime);
    }

    public virtual void Main() { }
}
