/*
 * Declares a parameterless callback type in the UnionAssets.FLE namespace.
 */
using UnityEngine;
using UnionAssets.FLE;

namespace UnionAssets.FLE
{
	public delegate void EventHandlerFunction ();
}
