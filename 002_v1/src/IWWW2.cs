/*
 * HTTP method choices plus a request contract exposing response text, headers, errors and status.
 */
using UnityEngine;
using System;
using System.Net;
using System.Collections.Generic;

public enum IWWW2_HttpMethod 
{
	GET,
	POST,
	PUT,
	UPDATE,
	DELETE,
	AUTO
}

public interface IWWW2 
{
	Dictionary<string, string> Headers {get;}
	string Text  { get; }
	bool IsDone { get; }	
	string Error { get; }
	int XErrorCode { get; }  
	string HTTPMethod { get; }
	string Url { get; }  
	string ContentType { get; }   
	HttpStatusCode StatusCode { get; }

	/// <summary>
	/// The optional callback receives this same request object, so results are read from its
	/// properties.
	/// </summary>
	void Execute (Action<IWWW2> callback = null);
}
