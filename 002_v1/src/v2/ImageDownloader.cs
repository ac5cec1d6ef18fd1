using System;
using System.Collections;
using UnityEngine;

namespace v2
{
	/// <summary>
	/// Downloads images (offer and pack pictures) on a boot object of its own and hands each
	/// texture to its callback; a failed download is logged and not called back.
	/// </summary>
	public class ImageDownloader : MonoBehaviour
	{
		private static ImageDownloader instance;

		public static void Download(string url, Action<Texture2D> callback)
		{
			if (instance == null)
			{
				GameObject go = new GameObject("ImageDownloader");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<ImageDownloader>();
			}
			instance.StartCoroutine(instance.DownloadImage(url, callback));
		}

		private IEnumerator DownloadImage(string url, Action<Texture2D> callback)
		{
			WWW www = new WWW(url);
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogWarning("ImageDownloader: " + url + ": " + www.error);
				yield break;
			}
			callback(www.texture);
		}
	}
}
