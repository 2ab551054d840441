/*
 * Result codes for games activities, listed out of numeric order: OK is -1, CANCELED is 0,
 * FIRST_USER is 1 and failures run from 10001 to 10008.
 */
using UnityEngine;

//
// Common Statuses
//
public enum GP_GamesActivityResultCodes {
	RESULT_APP_MISCONFIGURED 	= 10004,
	RESULT_FIRST_USER 			= 1,
	RESULT_INVALID_ROOM 		= 10008,
	RESULT_LEFT_ROOM 			= 10005,
	RESULT_LICENSE_FAILED 		= 10003,
	RESULT_NETWORK_FAILURE 		= 10006,
	RESULT_OK 					= -1,
	RESULT_RECONNECT_REQUIRED 	= 10001,
	RESULT_CANCELED 			= 0,
	RESULT_SEND_REQUEST_FAILED 	= 10007,
	RESULT_SIGN_IN_FAILED 		= 10002
};
