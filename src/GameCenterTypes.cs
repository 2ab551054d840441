/*
 * Game Center time spans, collection scopes with GLOBAL as 1 and FRIENDS as 0, and send
 * reliability types.
 */
using UnityEngine;

public enum GCBoardTimeSpan {
	ALL_TIME 	= 2,
	WEEK 		= 1,
	TODAY 		= 0
};

public enum GCCollectionType {
	GLOBAL 		= 1,
	FRIENDS 	= 0
};

public enum GameCenterDataSendType {
	RELIABLE 	= 0,
	UNRELIABLE 	= 1
};
