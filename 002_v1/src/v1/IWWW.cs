/*
 * Declares the callback type that receives a BackendResult after a backend request.
 */
using UnityEngine;

namespace v1
{
	public delegate void BackendCallback(BackendResult result);
}
