using UnityEngine;
using v1;

/// <summary>
/// A component that takes the messages SceneManager.PushMessageData delivers. True when handled.
/// </summary>
public class MessageHandler : MonoBehaviour
{
	public virtual bool MessageReciever(MessageData data)
	{
		return false;
	}
}
