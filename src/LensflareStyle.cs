using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public enum LensflareStyle
{
	Ghosting,
	Hollywood,
	Combined
}
