/*
 * Sets the sibling Light's intensity every frame from Perlin noise, sampled at a small
 * per-instance x offset and the current time, so brightness wanders between minIntensity and
 * maxIntensity.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Light))]
public class Flicker : MonoBehaviour
{
	public Flicker()
	{
		this.minIntensity = 0.25f;
		this.maxIntensity = 0.5f;
	}

	public virtual void Update()
	{
		float perlinNoise = Mathf.PerlinNoise(this.random, Time.time);
		// Lerp clamps the noise to 0..1, so a noise value of 0.5 gives 0.375 with the defaults.
		this.light.intensity = Mathf.Lerp(this.minIntensity, this.maxIntensity, perlinNoise);
	}

	public virtual void Main()
	{
		this.random = UnityEngine.Random.Range(0.001f, 0.01f);
	}

	public float minIntensity;

	public float maxIntensity;

	private float random;
}
