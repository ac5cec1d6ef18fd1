using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using v1;
using v2;
using io;

namespace @async
{
	/// <summary>
	/// Saves user files in the background. The object is turned into XML on the caller's thread,
	/// so later changes to it do not reach the file; encryption and writing run on a worker, one
	/// write at a time, in the order asked. The callback runs on the main thread, in the Update
	/// after the write ends.
	/// </summary>
	public class AsyncManager : MonoBehaviour
	{
		private static AsyncManager instance = null;

		private static readonly object writeLock = new object();

		private static Task lastWrite = Task.CompletedTask;

		private readonly Queue<Action> finished = new Queue<Action>();

		public static AsyncManager Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject go = new GameObject("AsyncManager");
					DontDestroyOnLoad(go);
					instance = go.AddComponent<AsyncManager>();
				}
				return instance;
			}
		}

		/// <summary>
		/// Invalid when there is no name or no object, Exception when serializing, encrypting or
		/// writing throws, otherwise Ok.
		/// </summary>
		public void WriteXMLFile(string fileName, object obj, string type, bool encrypted, Action<Result> action)
		{
			if (string.IsNullOrEmpty(fileName) || obj == null)
			{
				Report(action, Result.Invalid);
				return;
			}
			string xml;
			try
			{
				xml = string.IsNullOrEmpty(type) ? XML.SerializeObject(obj) : XML.SerializeObject(obj, type);
			}
			catch (Exception e)
			{
				Debug.LogError("AsyncManager: cannot serialize " + fileName + ": " + e.Message);
				Report(action, Result.Exception);
				return;
			}
			// Each write waits for the one before, so the last save asked for is the one kept.
			lock (writeLock)
			{
				lastWrite = lastWrite.ContinueWith(previous =>
				{
					Result result = Result.Ok;
					try
					{
						string data = encrypted ? StringCipher.Encrypt(xml, IOManager.PASSWORD) : xml;
						XMLThreadSafe.CreateUserXML(fileName, data);
					}
					catch (Exception e)
					{
						Debug.LogError("AsyncManager: cannot write " + fileName + ": " + e.Message);
						result = Result.Exception;
					}
					Report(action, result);
				}, TaskScheduler.Default);
			}
		}

		private void Report(Action<Result> action, Result result)
		{
			if (action == null)
			{
				return;
			}
			lock (finished)
			{
				finished.Enqueue(() => action(result));
			}
		}

		private void Update()
		{
			while (true)
			{
				Action callback;
				lock (finished)
				{
					if (finished.Count == 0)
					{
						return;
					}
					callback = finished.Dequeue();
				}
				callback();
			}
		}
	}
}
