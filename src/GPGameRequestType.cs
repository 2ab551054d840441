/*
 * Kinds of game request, gift as 1 and wish as 2; no member takes 0.
 */
using UnityEngine;

public enum GPGameRequestType {
	TYPE_GIFT = 1,
	TYPE_WISH = 2
};
