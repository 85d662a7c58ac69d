using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public enum SunShaftsResolution
{
	Low,
	Normal,
	High
}
