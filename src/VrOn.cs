using System;
using UnityEngine;

/// <summary>
/// Empty behaviour with no fields; it does nothing at runtime.
/// </summary>
[Serializable]
public class VrOn : MonoBehaviour
{
	public VrOn()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
