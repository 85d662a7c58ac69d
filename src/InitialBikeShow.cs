/*
 * After a 0.4 second delay, makes the bike jump three times 0.4 seconds apart and then disables
 * this component.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class InitialBikeShow : MonoBehaviour
{
    public BikeScript bikeScript;

    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(0.4f);
        // Because Start returns an IEnumerator, Unity runs it as a coroutine.
        StartCoroutine(DoShow());
    }

    private IEnumerator DoShow()
    {
        bikeScript.Jump();
        yield return new WaitForSeconds(0.4f);
        bikeScript.Jump();
        yield return new WaitForSeconds(0.4f);
        bikeScript.Jump();
        enabled = false;
    }
}
