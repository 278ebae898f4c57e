using System;
using UnityEngine;

/// <summary>
/// Holds an Animator reference only; its methods are empty.
/// </summary>
[Serializable]
public class Woman : MonoBehaviour
{
	public Woman()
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

	public Animator animator;
}
