/*
 * Contract supplying device, advertising and platform identifier strings.
 */
using UnityEngine;

public interface IUniqueIDProducer {

	string GetDeviceID();
	string GetAdvertisingID();
	string GetPlatformID();

}
