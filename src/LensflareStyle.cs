/*
 * Serializable enum of three lens flare styles: Ghosting, Hollywood and Combined.
 */
using System;

[Serializable]
public enum LensflareStyle
{
	Ghosting,
	Hollywood,
	Combined
}
