/*
 * Declares a callback type that receives a CEvent argument.
 */
using UnityEngine;
using UnionAssets.FLE;

namespace UnionAssets.FLE
{
	public delegate void DataEventHandlerFunction (CEvent e);
}
