/*
 * Collection scope, with GLOBAL as 0 and FRIENDS as 1, the reverse of GCCollectionType.
 */
using UnityEngine;

public enum GPCollectionType {
	GLOBAL 		= 0,
	FRIENDS 	= 1
};
