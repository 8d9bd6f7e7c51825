/*
 * Shared delegate and enum types; each enum numbers its modes explicitly from zero.
 */
using UnityEngine;

public delegate void OnEndCallback();

public enum eEndPointsMode {
	AUTO = 0,
	AUTOCLOSED = 1,
	EXPLICIT = 2
}

public enum eOrientationMode {
	NODE = 0,
	TANGENT = 1
}

public enum eWrapMode {
	ONCE = 0,
	LOOP = 1
}
