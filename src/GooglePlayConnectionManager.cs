/*
 * Achievement states from unlocked at 0 to hidden at 2, and standard or incremental achievement
 * types.
 */
using UnityEngine;


//
// Achievements object
//
public enum GPAchievementState  {
	STATE_UNLOCKED = 0,
	STATE_REVEALED = 1,
	STATE_HIDDEN   = 2
};

public enum GPAchievementType  {
	TYPE_STANDARD    = 0,
	TYPE_INCREMENTAL = 1
};
