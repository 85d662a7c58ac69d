/*
 * Turns player-one button input into calls on a sibling component found by the name "BikeScript"
 * in Start. Each frame, Update runs ControlBike, which calls TurnLeft or TurnRight once per press,
 * and Jump on every frame the jump axis is nonzero.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class P1Control : MonoBehaviour
{
    public object bikeScript;

    /// <summary>
    /// Set on a left press and cleared only on release, so holding the button turns just once.
    /// </summary>
    bool leftControl;

    bool rightControl;

    public P1Control() {
    }

    public virtual void Start()
    {
        bikeScript = GetComponent("BikeScript");
    }

    public virtual void Update()
    {
        this.ControlBike();
    }

    public virtual void ControlBike()
    {
        if (this.leftControl)
        {
            if (Input.GetButtonUp("P1Left"))
            {
                this.leftControl = false;
            }
        }
        else if (Input.GetButtonDown("P1Left"))
        {
            this.leftControl = true;
            UnityRuntimeServices.Invoke(this.bikeScript, "TurnLeft", new object[0], typeof(MonoBehaviour));
        }
        if (this.rightControl)
        {
            if (Input.GetButtonUp("P1Right"))
            {
                this.rightControl = false;
            }
        }
        else if (Input.GetButtonDown("P1Right"))
        {
            this.rightControl = true;
            UnityRuntimeServices.Invoke(this.bikeScript, "TurnRight", new object[0], typeof(MonoBehaviour));
        }
        // There is no latch here, so Jump is called on every frame the axis stays away from zero.
        if (Input.GetAxis("P1Jump") != 0)
        {
            UnityRuntimeServices.Invoke(this.bikeScript, "Jump", new object[0], typeof(MonoBehaviour));
        }
    }
}
