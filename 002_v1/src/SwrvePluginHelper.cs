using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's side of the Swrve SDK: the user resources (name -> attributes) the SDK delivered
/// last, and OnResourcesUpdate raised whenever a new set arrives. No SDK runs here, so there are
/// none until UpdateResources hands some in.
/// </summary>
public class SwrvePluginHelper
{
	private static SwrvePluginHelper instance;

	public static SwrvePluginHelper GetInstance()
	{
		if (instance == null)
		{
			instance = new SwrvePluginHelper();
		}
		return instance;
	}

	public Action OnResourcesUpdate;

	private Dictionary<string, Dictionary<string, string>> resources = new Dictionary<string, Dictionary<string, string>>();

	/// <summary>
	/// The attributes of a resource; null when the SDK has not delivered it.
	/// </summary>
	public Dictionary<string, string> GetResourceAttributes(string resourceName)
	{
		Dictionary<string, string> attributes;
		if (resourceName != null && resources.TryGetValue(resourceName, out attributes))
		{
			return new Dictionary<string, string>(attributes);
		}
		return null;
	}

	/// <summary>
	/// Where the SDK delivers the user resources: they replace the earlier set.
	/// </summary>
	public void UpdateResources(Dictionary<string, Dictionary<string, string>> newResources)
	{
		Debug.Log("SwrvePluginHelper.UpdateResources: " + newResources.Count + " resources");
		resources = new Dictionary<string, Dictionary<string, string>>(newResources);
		if (OnResourcesUpdate != null)
		{
			OnResourcesUpdate();
		}
	}
}
