using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public enum TweakMode
{
	Simple,
	Advanced
}
