/*
 * Two serializable enums: the input modes between fades, and the fade colours.
 */
using UnityEngine;

[System.Serializable]
public enum BetweenFades {
	WaitForInput,
	InputOptional,
	NoInput,
	Manual
}

[System.Serializable]
public enum FadeColor {
	Black,
	White,
	Green
}
