/*
 * Names two image formats, Tga and Jpg.
 */
using UnityEngine;

public enum IMGFormat {
	Tga,
	Jpg
};
