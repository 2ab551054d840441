/*
 * Log severity levels from VERBOSE at 0 to ERROR at 3, so a higher value means more severe.
 */
using UnityEngine;

public enum GPLogLevel {
	VERBOSE = 0,
	INFO = 1,
	WARNING = 2,
	ERROR = 3
};
