/*
 * Serializable enum with two colour correction modes, Simple and Advanced.
 */
using System;

[Serializable]
public enum ColorCorrectionMode
{
	Simple,
	Advanced
}
