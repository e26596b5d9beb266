/*
 * Builds file paths under a per-platform data folder and reads, writes or downloads whole files
 * there. CombineInside rejects names that resolve outside that folder. A finished download sets
 * AdsWL.bUpdateImageToBtn so other code can notice a new image.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class FileManager
{
	public string PathForFile(string filename)
	{
		string dir = null;
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// On iOS the last five characters and then the last path segment are cut off before
			// Documents is appended.
			dir = Application.persistentDataPath.Substring(0, Application.persistentDataPath.Length - 5);
			dir = dir.Substring(0, dir.LastIndexOf('/'));
			return CombineInside(Path.Combine(dir, "Documents"), filename);
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			dir = Application.persistentDataPath;
			// On Android the parent of persistentDataPath is used; for example "/a/b/files" gives
			// "/a/b".
			dir = dir.Substring(0, dir.LastIndexOf('/'));
			return CombineInside(dir, filename);
		}
		string dataPath = Application.dataPath;
		dir = dataPath.Substring(0, dataPath.LastIndexOf('/'));
		return CombineInside(dir, filename);
	}

	private static string CombineInside(string baseDir, string filename)
	{
		string baseFull = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
		// The prefix ends in a separator so a sibling such as "/a/bc" does not match base "/a/b";
		// an empty name resolves to the base itself and is rejected.
		string prefix = baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseFull : baseFull + Path.DirectorySeparatorChar;
		// "../x" or an absolute path outside the base resolves outside the prefix and throws.
		string full = Path.GetFullPath(Path.Combine(baseFull, filename));
		if (!full.StartsWith(prefix, StringComparison.Ordinal))
		{
			throw new ArgumentException("File name must stay inside the data folder: " + filename);
		}
		// The unresolved combined path is returned once the check passes.
		return Path.Combine(baseDir, filename);
	}

	public void SaveNativeFile(byte[] bytes, string path)
	{
		// FileMode.Create overwrites any existing file.
		FileStream fileStream = new FileStream(path, FileMode.Create);
		fileStream.Write(bytes, 0, bytes.Length);
		fileStream.Flush();
		fileStream.Close();
	}

	public byte[] ReadFile(string filePath)
	{
		Debug.Log("ReadFile");
		FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
		fileStream.Seek(0L, SeekOrigin.Begin);
		byte[] bytes = new byte[fileStream.Length];
		fileStream.Read(bytes, 0, bytes.Length);
		fileStream.Close();
		return bytes;
	}

	public IEnumerator DownloadFile(string url, string filePath)
	{
		WWW www = new WWW(url);
		yield return www;
		if (www.isDone && www.error == null)
		{
			byte[] bytes = www.bytes;
			using (FileStream stream = new FileInfo(filePath).Create())
			{
				stream.Write(bytes, 0, bytes.Length);
			}
			AdsWL.bUpdateImageToBtn = true;
		}
	}
}
