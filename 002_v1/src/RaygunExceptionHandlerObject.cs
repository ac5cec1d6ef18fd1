/*
 * Forwards Unity log messages to Raygun. Init creates the client and subscribes to
 * Application.logMessageReceived. After that, each message is split into tags and text, checked
 * against the per-type switches in RaygunConfigData, and sent. Untagged messages are sent as they
 * are, with NullReferenceExceptions given a shorter message. Tagged ones go only when tag filters
 * are on and a tag is active.
 */
using Mindscape.Raygun4Unity;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class for handling exceptions, warnings (optional), errors (optional), logs (optional).
/// </summary>
public class RaygunExceptionHandlerObject
{
    private RaygunClient RaygunClient;

    public void Init(string RaygunApplicatoinKey)
    {
        RaygunClient = new RaygunClient(RaygunApplicatoinKey);
        // The client is created before subscribing, so HandleException never runs with it unset.
        Application.logMessageReceived += HandleException;
    }

    private void HandleException(string message, string stackTrace, LogType type)
    {
        string parsedMessage;
        var tags = new List<string>();

        RaygunConfigData.GetTagAndMessage(message, out tags, out parsedMessage);

        var haveTags = tags.Count != 0;
        var haveActiveTags = haveTags && RaygunConfigData.GetInstance().HaveActiveTag(tags);
        

        if (((type == LogType.Log && RaygunConfigData.GetInstance().sendLog)) ||
            (type == LogType.Warning && RaygunConfigData.GetInstance().sendLogWarning) ||
            ((type == LogType.Error && RaygunConfigData.GetInstance().sendLogError) ||
             (type == LogType.Exception && RaygunConfigData.GetInstance().sendLogException)))
        {
            if (!haveTags)
            {
                string niceMessage = this.CheckNullPointer(message, stackTrace);

                // An empty result means the message is not a NullReferenceException, so the raw
                // message is sent.
                if (niceMessage.Length > 0)
                {
                    RaygunClient.Send(niceMessage, stackTrace);
                }
                else
                {
                    RaygunClient.Send(message, stackTrace);
                }
            }
            else if (haveActiveTags && RaygunConfigData.GetInstance().useTagFilters)
            {
                RaygunClient.Send(message, stackTrace, tags, null);
            }
        }
    }

    private string CheckNullPointer(string message, string stackTrace)
    {
        var NullMessage = string.Empty;

        if (message.Contains("NullReferenceException:"))
        {
            var stackTraceList = stackTrace.Split('\n');
            // Only the first stack-trace line is used. An empty trace splits into one empty
            // element, so the result is still non-empty.
            var callingClass = stackTraceList[0];

            NullMessage = "NullReferenceException: " + callingClass;
        }

        return NullMessage;
    }
}
