/*
 * Sets the engine sound's pitch every frame from the parent bike's speed relative to BikeScript's
 * base maximum speed.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BikeSound : MonoBehaviour
{
	private BikeScript bikeScript;
	private AudioSource audioSource;
	private float minimumPitch;
	private float pitchFactor;

	public BikeSound()
	{
		minimumPitch = 0.25f;
		pitchFactor = 1.5f; //Factor de experimentacion, dificil formula inversa con aceleracion y velocidades, puntos medios del motor
	}

	public virtual void Start()
	{
		audioSource = (AudioSource)GetComponent(typeof(AudioSource));
		GameObject go = transform.parent.gameObject;

		bikeScript = (BikeScript)go.GetComponent("BikeScript");
	}

	public virtual void Update()
	{
		SetPitch();
	}

	public virtual void SetPitch()
	{
		float relativeSpeed = bikeScript.Speed() / BikeScript.bikeBaseMaximumSpeed;
		// Pitch grows with the square of relative speed: at half of maximum it is 0.25 + 0.25·1.5
		// = 0.625. It is then scaled by timeScale, so slow motion lowers it.
		audioSource.pitch = (minimumPitch + relativeSpeed * relativeSpeed * pitchFactor) * Time.timeScale;
	}
}
