/*
 * Exposes a public Animator field; its Start and Update are empty.
 */
using System;
using UnityEngine;

[Serializable]
public class Woman : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public Animator animator;
}
