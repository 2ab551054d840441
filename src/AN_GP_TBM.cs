/*
 * Enumerations for quest list sort order, starting at 0, and quest states, starting at 1.
 */
using UnityEngine;

public enum GP_QuestSortOrder {
	SORT_ORDER_RECENTLY_UPDATED_FIRST 	= 0,
	SORT_ORDER_ENDING_SOON_FIRST 		= 1
};

public enum GP_QuestState {
	STATE_UPCOMING 		= 1,
	STATE_OPEN 			= 2,
	STATE_ACCEPTED 		= 3,
	STATE_COMPLETED 	= 4,
	STATE_EXPIRED 		= 5,
	STATE_FAILED 		= 6
};
