/*
 * Orbits the camera in a horizontal circle around the vertical axis through the origin at a fixed
 * height, while easing its view toward the point that the scene's GameModerator reports each
 * frame.
 */
using System;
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
        // Using sqrt(0.5) for both x and z puts the camera at horizontal distance radius: with
        // radius 30, x = z ≈ 21.2, and 21.2² + 21.2² ≈ 900.
        transform.position = new Vector3(radius * Mathf.Sqrt(0.5f), altitude, radius * Mathf.Sqrt(0.5f));
        transform.LookAt(Vector3.zero);
    }

    public virtual void Update()
    {
        var num = transform.position.x;
        var num2 = transform.position.z;
        // A 2D rotation of (x, z) by deltaTime × rotationSpeed radians keeps y and the distance
        // from the axis unchanged; at 0.5 one lap takes about 12.6 seconds.
        var x = (Mathf.Cos(Time.deltaTime * rotationSpeed) * num) -
                (Mathf.Sin(Time.deltaTime * rotationSpeed) * num2);
        var z = (Mathf.Sin(Time.deltaTime * rotationSpeed) * num) +
                (Mathf.Cos(Time.deltaTime * rotationSpeed) * num2);
        transform.position = transform.position with {
            x = x,
            z = z
        };
        var moderator = (GameModerator)GameObject.Find("Moderator").GetComponent("GameModerator");
        Quaternion towardsCentre = Quaternion.LookRotation(moderator.CenterOfAttention() - transform.position);
        // A Slerp factor of deltaTime turns only part of the way each frame, so the view trails
        // the target smoothly.
        transform.rotation = Quaternion.Slerp(transform.rotation, towardsCentre, Time.deltaTime);
    }
}
