using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// The disk cache of profile pictures: one file per picture under the persistent data folder.
	/// A picture older than a day is downloaded again.
	/// </summary>
	public static class UserProfilePicManager
	{
		private const string FOLDER = "ProfilePictures";
		private static readonly TimeSpan MAX_AGE = TimeSpan.FromDays(1);

		private static string PathOf(string fileName)
		{
			return Path.Combine(Application.persistentDataPath, FOLDER, fileName);
		}

		/// <summary>
		/// The saved picture, or null when there is none.
		/// </summary>
		public static Texture LoadPicture(string fileName)
		{
			string path = PathOf(fileName);
			if (!File.Exists(path))
			{
				return null;
			}
			Texture2D texture = new Texture2D(2, 2);
			texture.LoadImage(File.ReadAllBytes(path));
			texture.name = fileName;
			return texture;
		}

		public static bool IsFBImageNeededUpdate(string fileName)
		{
			string path = PathOf(fileName);
			return !File.Exists(path) || DateTime.UtcNow - File.GetLastWriteTimeUtc(path) > MAX_AGE;
		}

		/// <summary>
		/// Writes the picture on the next frame, so the download that got it ends first.
		/// </summary>
		public static IEnumerator SavePicture(string fileName, Texture texture)
		{
			yield return null;
			Texture2D texture2D = texture as Texture2D;
			if (texture2D != null)
			{
				string path = PathOf(fileName);
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllBytes(path, texture2D.EncodeToJPG());
			}
		}
	}
}
