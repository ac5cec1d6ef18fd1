/*
 * Holds the Raygun filter settings as a ScriptableObject loaded from a Resources asset named
 * RaygunConfigData and cached in a static field so later calls reuse it. Log text is split into
 * bracketed tags and the remaining message, and the tag table decides whether any of those tags is
 * switched on for sending.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Store Data for Raygun
/// </summary>
public class RaygunConfigData : ScriptableObject
{
    [System.Serializable]
    public class TagData
    {
        public string tagName;
        public bool sendToRaygun;
    }

    public bool sendLog;
    public bool sendLogWarning;
    public bool sendLogError;
    public bool sendLogException = true;
    public bool useTagFilters = true;
    public TagData[] tagData = new TagData[0];

    static private RaygunConfigData inst = null;

    /// <summary>
    /// Get instance of data, an empty one is created if no data is found in Resources
    /// </summary>
    static public RaygunConfigData GetInstance()
    {
        if (inst == null)
            inst = Resources.Load<RaygunConfigData>("RaygunConfigData");

        if (inst == null)
        {
            Debug.LogError("No Raygun Config Data found, must be created in Unity Editor.");
            // The fallback keeps the field defaults: only exceptions are sent, tag filters are on
            // and the tag table is empty. It is cached, so later calls return it without logging
            // again.
            inst = ScriptableObject.CreateInstance<RaygunConfigData>();
        }

        return inst;
    }

    static public void GetTagAndMessage(string stringValue, out List<string> tags, out string message)
    {
        var copyString = stringValue;

        // The lazy match makes "[a][b]" give tags "a" and "b" rather than one tag spanning both.
        // Groups[1] is the text inside the brackets.
        var regExpr = new Regex(@"\[(.*?)]");
        var matches = regExpr.Matches(stringValue);
        var tagList = new List<string>();

        for (var i = 0; i < matches.Count; i++)
        {
            tagList.Add(matches[i].Groups[1].Value);
            // Removes the first occurrence of each matched text, so "[x] failed [x]" yields tags
            // x, x and the message " failed ", with its spaces kept.
            copyString = copyString.Remove(copyString.IndexOf(matches[i].Groups[0].Value), matches[i].Groups[0].Value.Length);
        }

        message = copyString;
        tags = tagList;
    }

    public bool IsActiveTag(string tagName)
    {
        // The first entry with a matching name decides the result, and unknown names count as
        // inactive.
        for (var i = 0; i < this.tagData.Length; i++)
            if (tagData[i].tagName == tagName)
                return tagData[i].sendToRaygun;
        return false;
    }

    public bool HaveActiveTag(List<string> tags)
    {
        // Unlike IsActiveTag, a later duplicate entry marked sendToRaygun still counts. An empty
        // list gives false.
        foreach (var tag in tags)
            for (int i = 0; i < this.tagData.Length; i++)
                if (tagData[i].tagName == tag)
                    if (tagData[i].sendToRaygun)
                        return true;

        return false;
    }
}
