/*
 * Mouse look modes; MouseLook.Update acts only when the mode is MouseXandY.
 */
using System;

[Serializable]
public enum Axes
{
	MouseXandY = 0,
	MouseX = 1,
	MouseY = 2,
}
