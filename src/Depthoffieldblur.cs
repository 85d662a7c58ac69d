using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public enum DofResolutionSetting
{
	Low,
	Normal,
	High
}

[Serializable]
public enum DofQualitySetting
{
	Low,
	Medium,
	High
}
