// Stand-in for the Swrve SDK's scene component (remote config: user resources), written for this project: on its first frame it hands the resources the user gives in the data folder's remote-config.json ({"resource": {"attribute": "value"}}) to ResourcesUpdated, as the SDK's resources-updated listener gets them; nothing when there is no such file.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SwrveComponent : MonoBehaviour
{
	public Action<Dictionary<string, Dictionary<string, string>>> ResourcesUpdated;

	void Start()
	{
		Dictionary<string, Dictionary<string, string>> resources = UserFiles.Read<Dictionary<string, Dictionary<string, string>>>("remote-config.json");
		Debug.Log("Swrve: " + (resources != null ? resources.Count + " user resources" : "no user resources"));
		if (resources != null && ResourcesUpdated != null)
			ResourcesUpdated(resources);
	}
}
