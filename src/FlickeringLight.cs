using System;
using UnityEngine;

/// <summary>
/// Strobes the attached Light: while enabled, sets its intensity every frame to a random value
/// between minIntensity and maxIntensity.
/// </summary>
[Serializable]
[RequireComponent(typeof(Light))]
public class FlickeringLight : MonoBehaviour
{
	public FlickeringLight()
	{
		this.minIntensity = 0f;
		this.maxIntensity = 1f;
	}

	public virtual void Update()
	{
		this.light.intensity = UnityEngine.Random.Range(this.minIntensity, this.maxIntensity);
	}

	public float minIntensity;

	public float maxIntensity;
}
