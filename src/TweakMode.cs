/*
 * Serializable two-way choice; Simple is value 0 and the default, Advanced is 1.
 */
using System;

[Serializable]
public enum TweakMode
{
	Simple,
	Advanced
}
