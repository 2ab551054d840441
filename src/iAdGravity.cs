/*
 * Vertical placement, with TOP as 0 and BOTTOM as 1.
 */
using UnityEngine;

public enum iAdGravity {
	TOP = 0,
	BOTTOM = 1
};
