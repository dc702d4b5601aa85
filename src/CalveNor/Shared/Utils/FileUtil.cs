/*
 * Reads the last write time of a file in a folder, and loads a named text file, preferring a copy
 * under the persistent data path and otherwise falling back to Resources.
 */
using System;
using System.IO;
using UnityEngine;

namespace CalveNor.Shared.Utils
{
    public class FileUtil
    {
        /// <summary>
        /// Only top-level files are looked at, and the first one returned is used;
        /// Directory.GetFiles doesn't fix an order. An empty folder gives default(DateTime), which
        /// is DateTime.MinValue.
        /// </summary>
        public static DateTime GetLastWriteTimeUtcOfAnyFile(string path)
        {
            var files = Directory.GetFiles(path);
            
            if (files.Length == 0)
            {
                return default;
            }
            
            var file = files[0];
            var fileInfo = new FileInfo(file);
            
            return fileInfo.LastWriteTimeUtc;
        }
        
        public static string LoadTextFile(string resourcesBasePath, string fileName)
        {
            // The local copy must end in ".json", while Resources.Load below takes the same path
            // without an extension.
            var filePath = Path.Combine(Application.persistentDataPath, resourcesBasePath + "/" + fileName + ".json");
            
            if (File.Exists(filePath))
            {
                using (var reader = new StreamReader(filePath))
                {
                    return reader.ReadToEnd();
                }
            }
            else
            {
                var asset = Resources.Load(resourcesBasePath + "/" + fileName) as TextAsset;

                if (asset == null)
                {
                    // Returns null when neither the file nor the asset exists.
                    return null;
                }

                // If either of the first two bytes differs from TextEncoding.NONE, the raw bytes
                // go through FileEncoder.GetText; otherwise Unity's decoded text is used.
                if (TextEncoding.NONE != asset.bytes[0] || TextEncoding.NONE != asset.bytes[1])
                {
                    return FileEncoder.GetText(asset.bytes);
                }
                else
                {
                    return asset.text;
                }
            }
        }
    }
}
