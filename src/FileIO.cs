/*
 * Static file helpers built around a per-platform documents folder: text from Resources or asset
 * bundles, image bytes decoded into textures, and a reversible byte-shift plus Base64 scrambling
 * for saved strings. Most loaders append a caller-supplied suffix to
 * pathForDocumentsFile(string.Empty), so that suffix must bring its own leading separator. Bundles
 * opened with OpenBundle are released through CloseBundle, while LoadAssetData opens and unloads
 * its own.
 */
using System.IO;
using System;
using UnityEngine;
using System.Text;
using System.Runtime.Serialization;
using GameDefine;

public class FileIO
{
	public static void sharedDelete()
	{
	    // Deletes every file in the shader folder and then the folder itself, recursively; any
	    // failure, a missing folder included, is swallowed.
	    try
        {
            string dataPath = FileIO.pathForDocumentsFile(string.Empty);
            DirectoryInfo info = new DirectoryInfo(dataPath + "/shader");
            foreach (FileInfo file in info.GetFiles())
            {
                file.Delete();
            }
            info.Delete(true);
        }
        catch { }
	}

	//text
	public static string FileReader( string path )
	{
		string data = string.Empty;
		    
        // For a missing asset, Resources.Load returns null and the .text access throws; the catch
        // then leaves the result empty.
        try
        {
			TextAsset textAsset = (TextAsset)Resources.Load(path, typeof(TextAsset));
		    StringReader sr = new StringReader(textAsset.text);
            data = sr.ReadToEnd();
        }
        catch
		{}

        return data;
	}

    public static string FileReader(TextAsset textAsset)
    {
        string data = string.Empty;

        try
        {
            StringReader sr = new StringReader(textAsset.text);
            data = sr.ReadToEnd();
        }
        catch
        { }

        return data;
    }

	public static string pathForDocumentsFile( string filename )
	{	
		// Trims the five-character tail of dataPath and then its last segment, e.g.
		// /a/b/App.app/Data becomes /a/b/App.app, then /a/b, giving /a/b/Documents.
		if (Application.platform == RuntimePlatform.IPhonePlayer )
        {
			string path = Application.dataPath.Substring( 0, Application.dataPath.Length - 5 );
			path = path.Substring( 0, path.LastIndexOf( '/' ));
			return Path.Combine(Path.Combine( path, "Documents" ), filename);
		}
        else if (Application.platform == RuntimePlatform.Android)
        {
            // Appending /files and cutting at the last slash gives back persistentDataPath
            // unchanged; the same step in the next branch gives back dataPath.
            string path = Application.persistentDataPath+"/files";
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }
        else
        {
			string path = Application.dataPath+ "/Assets";
			path = path.Substring( 0, path.LastIndexOf( '/' ));
			return Path.Combine(path, filename);
		}
	}

	public static bool isFile( string path )
	{
		string filePath = pathForDocumentsFile( string.Empty );
		// Plain concatenation, so path needs a leading slash: "/x.dat" works, but "x.dat" would be
		// glued onto the folder name.
		filePath += path; 
		if( File.Exists(filePath) )
			return true;
		return false;	
	}


	//image
	public static Texture2D LoadImage( string imgPath )
	{
		string filePath = pathForDocumentsFile( string.Empty );
		filePath += imgPath;
			// Unlike the text readers, read failures here are not caught and reach the caller.
			byte[] bytes = System.IO.File.ReadAllBytes(filePath);

			// 320x480 is only a starting size, because Texture2D.LoadImage resizes the texture to
			// the decoded image.
			Texture2D texture2D = new Texture2D(320,480,TextureFormat.RGB24,false);
			bool bResult = texture2D.LoadImage(bytes);
            texture2D.Apply(); 
			bytes = null;
			if( bResult )
				return texture2D;

		return null;
	}

	public static Texture2D LoadCardImage( string path )
	{
		// path is a full path without extension; .png is appended, and the decoded size replaces
		// the 171x256 start size.
		byte[] bytes = System.IO.File.ReadAllBytes(path+".png");
		
		Texture2D texture2D = new Texture2D(171,256,TextureFormat.RGB24,false);
		bool bResult = texture2D.LoadImage(bytes);
		
		if( bResult )
			return texture2D;
		
		return null;
	}

	//Asset bundle
	public static string LoadAssetData ( string path )
	{
		string data = string.Empty;
	    string bundlePath = string.Empty;
		// path has the form bundleName/assetName, e.g. "text/items" reads asset items from
		// /data/text.unity3d.
		string[] arrPath = path.Split('/');

	    bundlePath = pathForDocumentsFile(string.Empty) + "/data/" + arrPath[0] + ".unity3d";

	    AssetBundle bundle = AssetBundle.LoadFromFile(bundlePath);

	    if (bundle)
	    {
	        TextAsset media = (TextAsset)bundle.LoadAsset(arrPath[1], typeof(TextAsset));

	        if (media != null)
	        {
	            data = FileReader(media);
	        }
	    }

	    if (bundle != null)
	    {
	        // Unload(true) also frees the loaded TextAsset, which is harmless here because its
	        // text has already been copied into data.
	        bundle.Unload(true);
	        bundle = null;
	    }
		
        return data;
	}

    //string encript
    public static string EncriptString(string data)
    {
        if (data.Equals(string.Empty))
        {
            return string.Empty;
        }

        int nByteCount = Encoding.UTF8.GetByteCount(data);
        byte[] bytes = Encoding.UTF8.GetBytes(data);
        byte[] encriptBytes = new byte[nByteCount];

        // Adds to each UTF-8 byte the key byte at the same position, modulo key length, wrapping
        // at 256: byte 200 with key byte 100 becomes 44.
        for (int i = 0; i < nByteCount; ++i)
        {
            byte b = bytes[i];
            byte n = (byte)GAME_DEFINE.DES_KEY[i % GAME_DEFINE.DES_KEY.Length];
            encriptBytes[i] = (byte)(b + n);
        }

        return Convert.ToBase64String(encriptBytes);
    }

    public static string DecriptString(string data)
    {
        if (data.Equals(string.Empty))
        {
            return string.Empty;
        }

        // Subtracting the same key byte undoes EncriptString, e.g. 44 minus 100 wraps back to 200;
        // each restored byte then becomes one char.
        byte[] encriptBytes = Convert.FromBase64String(data);
        char[] desBytes = new char[encriptBytes.Length];
        for (int i = 0; i < encriptBytes.Length; ++i)
        {
            byte data1 = encriptBytes[i];
            byte key = (byte)GAME_DEFINE.DES_KEY[i % GAME_DEFINE.DES_KEY.Length];
            desBytes[i] = (char)(data1 - key);
        }

        return new string(desBytes);
    }

    public static string Enc(string data)
    {
        data = EncriptString(data);
        return data;
    }

    public static string Des(Formatter vf, FileStream fs)
    {
        // Reads one serialized string from the stream's current position; null or empty values are
        // returned undecrypted.
        string data = (string)vf.Deserialize(fs);

        if (data != null && !data.Equals(string.Empty))
        {
            data = DecriptString(data);
        }

        return data;
    }

    /// <summary>
    /// Instance method that checks fileName as given, without the documents-folder prefix that
    /// isFile adds.
    /// </summary>
    public bool DataCheck(string fileName)
    {
		if (File.Exists(fileName))
			return true;
        return false; 
    }

	public static AssetBundle OpenBundle(string bunName)
	{
		// bunName is appended directly, so it needs a leading slash.
		string bundlePath = pathForDocumentsFile( string.Empty )+ bunName;
		return AssetBundle.LoadFromFile(bundlePath);
	}
	
	public static void CloseBundle(AssetBundle bundle )
	{
		// Unload(false) frees the bundle but keeps assets already loaded from it usable.
		bundle.Unload(false);
	}
}
