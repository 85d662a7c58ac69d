/*
 * Two serializable three-step enums, DofResolutionSetting and DofQualitySetting, each ordered Low
 * to High.
 */
using System;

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
