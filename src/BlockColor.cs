/*
 * Serializable set of three colours: a block's base and two drawings.
 */
using UnityEngine;

[System.Serializable]
public class BlockColor {
	public Color BlockColorBase;
	public Color BlockDrawing1;
	public Color BlockDrawing2;
}
