/*
 * Board time spans from TODAY at 0 to ALL_TIME at 2, and connection states from unconfigured at 0
 * to connected at 3.
 */
using UnityEngine;

public enum GPBoardTimeSpan {
	ALL_TIME 	= 2,
	WEEK 		= 1,
	TODAY 		= 0
};

public enum GPConnectionState {
	STATE_UNCONFIGURED 	= 0,
	STATE_DISCONNECTED 	= 1,
	STATE_CONNECTING 	= 2,
	STATE_CONNECTED 	= 3
};
