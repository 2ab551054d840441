/*
 * Enumerations for activity result codes, Android and iOS dialog outcomes, and a nine-cell screen
 * grid numbered row by row from the upper left.
 */
using UnityEngine;


public enum AdroidActivityResultCodes {
	RESULT_OK 			= -1,
	RESULT_CANCELED 	= 0,
	RESULT_FIRST_USER 	= 1
}

public enum AndroidDialogResult {
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
};

public enum IOSDialogResult {
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED
};


public enum ScreenPosition {
	UpperLeft   = 0,
	UpperMiddle = 1,
	UpperRight  = 2,
	Left		= 3,
	Middle 		= 4,
	Right 		= 5,
	LowerLeft 	= 6,
	LowerMiddle = 7,
	LowerRight 	= 8
};
