/*
 * Sizes and annotation styles for a plus button, each numbered from 0.
 */
using UnityEngine;

public enum AN_PlusBtnSize {
	SIZE_SMALL 		= 0,
	SIZE_MEDIUM 	= 1,
	SIZE_TALL 		= 2,
	SIZE_STANDARD 	= 3
};

public enum AN_PlusBtnAnnotation {
	ANNOTATION_NONE 	= 0,
	ANNOTATION_BUBBLE 	= 1,
	ANNOTATION_INLINE 	= 2
};
