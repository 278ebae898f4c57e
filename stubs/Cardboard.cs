// Stand-in for the Cardboard VR SDK's Cardboard behaviour: its trigger alone, which the start pulls
// for one frame.
using UnityEngine;

public class Cardboard : MonoBehaviour
{
	public static bool pulled;

	/// <summary>The loaded scene's Cardboard.</summary>
	public static Cardboard SDK { get; private set; }

	public bool CardboardTriggered => pulled;

	void Awake() => SDK = this;
}
