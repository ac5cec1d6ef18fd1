/*
 * Unity component that, on Start, creates a handler object with the configured application key,
 * skipping this in the Editor unless WorkInEditor is set.
 */
using UnityEngine;
using Mindscape.Raygun4Unity;

/// <summary>
/// Send Debug messages to Raygun Server.
/// </summary>
public class RaygunExceptionHandler : MonoBehaviour
{
    public string RaygunApplicatoinKey;
    public bool WorkInEditor;

    private RaygunExceptionHandlerObject RaygunObject;

    void Start()
    {
        if (Application.isEditor == false || WorkInEditor == true)
        {
            RaygunObject = new RaygunExceptionHandlerObject();
            RaygunObject.Init(RaygunApplicatoinKey);
        }
    }
}
