/*
 * Reads and writes save files and shared XML documents under folders chosen from IOManager's
 * platform flags. User saves use a backup protocol. CreateUserXML renames the existing file to a
 * .backup copy, writes the new content and only then removes the copy. LoadUserXML therefore
 * treats a surviving .backup as the last complete save and reads it instead. checkBackupFile and
 * ReadStream are the shared helpers for that check and for plain reads. The external-document pair
 * writes and parses XML in a folder outside the app's own data directory, and on Android it finds
 * that folder by climbing the directory tree.
 */
using System.Xml;
using System.IO;
using UnityEngine;

using io;

namespace v2 
{
	/// <summary>
	/// Holds only static methods, so no state is kept between calls.
	/// </summary>
	public class XMLThreadSafe: object	{
        /// <summary>
        /// Create Xml File in User's Data Path
        /// </summary>
        /// <param name="fileName">XML File Name</param>
        /// <param name="data">File contents</param>
        public static void CreateUserXML(string fileName, string data)
        {
			if (IOManager.unityPlatform == RuntimePlatform.IPhonePlayer)
			{
            }
			else if(IOManager.unityPlatform == RuntimePlatform.Android)
            {
	                // For example, save.xml is written to the internal path, with save.xml.backup
	                // beside it while a write is in progress.
	                string internalPath = io.IOManager.internalAndroidPath;
	                FileInfo file = new FileInfo(internalPath + "/" + fileName);
	              
	                if (! file.Exists)
		            {
		                // First save: creates any missing folders so CreateText can open the file.
		                file.Directory.Create();
		            }
		            else
		            {
		                //B. backup current save file as backup if there is no backup
		                if(checkBackupFile(fileName))
		                	DeleteUserXML(fileName+".backup");

		                // Renames rather than copies the current save, so until the new content is
		                // written the only complete save on disk is the .backup file.
		                System.IO.File.Move(file.FullName, file.FullName+".backup");
		            }
		            StreamWriter sw = file.CreateText();
		            
		            sw.Write(data);
		            sw.Close();
            }
            else if(IOManager.isEditor)
            {
                // Editor saves go into a Documents subfolder two levels above the data path.
                FileInfo file = new FileInfo(IOManager.dataPath +"/../../Documents/FruitCrush/" + fileName);
                if (!file.Exists)
                {
                    file.Directory.Create();
                }
                else
                {
                    //B. backup current save file as backup if there is no backup
                    if(checkBackupFile(fileName))
                    	DeleteUserXML(fileName+".backup");

                    System.IO.File.Move(file.FullName, file.FullName+".backup");
                }
                StreamWriter sw = file.CreateText();
                
                sw.Write(data);
                sw.Close();
            }
            //temp saves okay, now remove backup
           
	        DeleteUserXML(fileName+".backup");
        }

		/// <summary>
        /// Deletes XML file in a specific Path
        /// </summary>
        /// <param name="fileName">XMLfile name to delete</param>
        public static void DeleteUserXML(string fileName)
        {
			if (IOManager.unityPlatform == RuntimePlatform.IPhonePlayer)
			{
            }
			else if(IOManager.unityPlatform == RuntimePlatform.Android)
			{
                // Removes the name from both the persistent data path and the internal path, since
                // LoadUserXML can read from either.
                FileInfo file = new FileInfo(IOManager.persistentDataPath + "/" + fileName);
                if (file.Exists)
                    file.Delete();

                string internalPath = io.IOManager.internalAndroidPath;
                
                file = new FileInfo(internalPath + "/" + fileName);
                if (file.Exists)
                	file.Delete();
            }
            else if(IOManager.isEditor)
            {
                FileInfo file = new FileInfo(IOManager.dataPath +"/../../Documents/FruitCrush/" + fileName);
                if (file.Exists)
                    file.Delete();
            }
        }

        /// <summary>
        /// Load XML File containing User's Game Data
        /// </summary>
        /// <returns>File contents</returns>
        /// <param name="fileName">XML file name</param>
        public static string LoadUserXML(string fileName)
        {
            string _filepath = string.Empty;
			if (IOManager.unityPlatform == RuntimePlatform.IPhonePlayer)
			{
                // Reads from a subfolder of the persistent data path, switching to the .backup
                // name when checkBackupFile reports one.
                _filepath = IOManager.persistentDataPath + "/FruitCrush/" + fileName;
                if(checkBackupFile(fileName))
                	_filepath += ".backup";

                return ReadStream(_filepath);
            }
			if(IOManager.unityPlatform == RuntimePlatform.Android)
			{
                string internalPath = io.IOManager.internalAndroidPath;

                _filepath = internalPath+ "/" + fileName;
                // A surviving backup means the last CreateUserXML did not finish, so the backup
                // holds the last complete save and takes precedence.
                if(checkBackupFile(fileName))
                	_filepath += ".backup";
                
                FileInfo file = new FileInfo(_filepath);
                if (file.Exists)
                {
                	var sr = File.OpenText(_filepath);
                	
                	if(sr != null)
                	{
                		var data = sr.ReadToEnd();
                		sr.Close();
                		return data;
                	}
                }
                else
                {
                	// When the internal copy is missing, falls back to the persistent data path,
                	// where no backup is looked for.
                	_filepath = IOManager.persistentDataPath + "/" + fileName;
	                file = new FileInfo(IOManager.persistentDataPath + "/" + fileName);
	                if (file.Exists)
	                {
	                	var sr = File.OpenText(_filepath);
                	
	                	if(sr != null)
	                	{
	                		var data = sr.ReadToEnd();
	                		sr.Close();
	                		return data;
	                	}
					}
					else
					{
						// No save on either path gives an empty string, the same result ReadStream
						// returns for a missing file.
						return string.Empty;
					}
	            }
            }
            else
            {
                // Every platform other than iPhone and Android, the editor included, reads from
                // the editor's Documents folder.
                _filepath = IOManager.dataPath +"/../../Documents/FruitCrush/" + fileName;
                if(checkBackupFile(fileName))
                	_filepath += ".backup";
                
                return ReadStream(_filepath);
            }
            return string.Empty;
        }

        private static bool checkBackupFile(string fileName)
        {
            // Builds the same platform folder that CreateUserXML writes to and reports whether the
            // name plus .backup exists there.
            string _filepath = string.Empty;
            if (IOManager.unityPlatform == RuntimePlatform.IPhonePlayer)
            {
            }
            else if (IOManager.unityPlatform == RuntimePlatform.Android)
            {
                _filepath = IOManager.internalAndroidPath + "/" + fileName;
            }
            else if (IOManager.isEditor)
            {
                _filepath = IOManager.dataPath + "/../../Documents/FruitCrush/" + fileName;
            }
            _filepath+=".backup";
            if (File.Exists(_filepath))
                return true;

            return false;
        }

	    /// <summary>
	    /// Returns the whole file as text, or an empty string when the file does not exist.
	    /// </summary>
	    private static string ReadStream(string filePath)
	    {
            if (File.Exists(filePath))
            {
                var sr = File.OpenText(filePath);

                if (sr != null)
                {
                    var data = sr.ReadToEnd();
                    sr.Close();
                    return data;
                }
                return string.Empty;
            }
            return string.Empty;
	    }


        #region Internal Info



		/// <summary>
        /// Create Xml File in User's Data Path
        /// </summary>
        /// <param name="fileName">XML File Name</param>
        /// <param name="data">File contents</param>
        public static void CreateExternalXmlDocument(string fileName, string data)
        {
            // Unlike user saves, an existing file here is deleted outright with no backup step, so
            // once it is deleted nothing of the previous content remains.
            if (IOManager.unityPlatform == RuntimePlatform.IPhonePlayer)
            {
            }
            else if (IOManager.unityPlatform == RuntimePlatform.WindowsEditor)
			{
                // In the Windows editor the folder sits three levels above the data path.
                FileInfo file = new FileInfo(IOManager.dataPath + "/../../../JuiceCubes/" + fileName);
                if (!file.Exists)
                {
                    file.Directory.Create();
                }
                else
                {
                    file.Delete();
                }
                StreamWriter sw = file.CreateText();

                sw.Write(data);
                sw.Close();
            }
            else if (io.IOManager.unityPlatform == RuntimePlatform.Android)
            {
                string path = IOManager.persistentDataPath + "/";
                // Climbs one level per pass by appending ../ until Directory.GetParent reports a
                // directory named Android, or until the path no longer exists.
                while (Directory.Exists(path) && Directory.GetParent(path).Name != "Android")
                {
                    path += "../";
                }
                // The shared folder is placed in the parent of the directory GetParent returns for
                // the stopping point.
                path =Directory.GetParent(path).FullName+ "/../JuiceCubes/" ;

                FileInfo file = new FileInfo(path + fileName);
                if (!file.Exists)
                {
                    file.Directory.Create();
                }
                else
                {
                    file.Delete();
                }
                StreamWriter sw = file.CreateText();

                sw.Write(data);
                sw.Close();
            }
        }


        /// <summary>
        /// Returns null when the file is absent, or on any platform other than the Windows editor
        /// and Android.
        /// </summary>
        public static XmlDocument LoadExternalXmlDocument(string fileName)
        {
            if (IOManager.unityPlatform == RuntimePlatform.WindowsEditor)
            {
                FileInfo file = new FileInfo(IOManager.dataPath + "/../../../JuiceCubes/" + fileName);
                if (file.Exists)
                {
                    XmlDocument data = new XmlDocument();
                    // With no resolver, the parser fetches no external DTDs or entities referenced
                    // by the file.
                    data.XmlResolver = null;
                    // An empty file gives LoadXml an empty string, which it rejects with an
                    // XmlException.
                    data.LoadXml(ReadStream(file.FullName));
                    return data;

                }
                else
                {
                    return null;
                }
            }
            else if (io.IOManager.unityPlatform == RuntimePlatform.Android)
            {
                // Uses the same climb as CreateExternalXmlDocument, so reads and writes resolve
                // the same folder.
                string path = IOManager.persistentDataPath + "/";
                while (Directory.Exists(path) && Directory.GetParent(path).Name != "Android")
                {
                    path += "../";
                }
                path = Directory.GetParent(path).FullName + "/../JuiceCubes/";

                FileInfo file = new FileInfo(path + fileName);
                if (file.Exists)
                {
                    XmlDocument data = new XmlDocument();
                    data.XmlResolver = null;
                    data.LoadXml(ReadStream(file.FullName));
                    return data;
                    
                }
                else
                {
                    return null;
                }
            }
            return null;
        }
        #endregion

    }
}
