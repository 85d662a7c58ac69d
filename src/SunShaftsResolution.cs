/*
 * Serializable three-level choice whose members Low, Normal and High take values 0, 1, 2.
 */
using System;

[Serializable]
public enum SunShaftsResolution
{
	Low,
	Normal,
	High
}
