/*
 * Packs the files at the top level of a folder into one ZIP archive with SharpZipLib, and extracts
 * an archive into a folder. Extraction reads entries one after another from a single
 * ZipInputStream. Each entry's bytes are read from that same stream right after GetNextEntry, so
 * entries are handled strictly in order. Before anything is written for an entry, IsWithin
 * resolves its target path and rejects it if it lands outside the extraction folder. Target paths
 * are built by joining the folder and entry name as plain strings.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;

namespace EvaluateExe
{
    public class Zip
    {
        /// <summary>
        /// 将文件夹中的文件压缩为一个ZIP文件
        /// </summary>
        /// <param name="ZipFileName">压缩后的文件名</param>
        /// <param name="directoryPath">要压缩的文件夹</param>
        /// <returns>bool</returns>
        public bool CreateZipFile(string ZipFileName, string directoryPath)
        {
            try
            {
                if (!Directory.Exists(directoryPath))
                {
                    return false;
                }
                // Without a search option this returns only files directly in the folder, so
                // subfolders and their contents are not archived.
                string[] files = Directory.GetFiles(directoryPath);
                using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(ZipFileName)))
                {
                    // Sets SharpZipLib's compression level on its 0 to 9 scale.
                    zipStream.SetLevel(5);
                    foreach (string file in files)
                    {
                        FileStream fileStream = File.OpenRead(file);
                        byte[] data = new byte[fileStream.Length];
                        fileStream.Read(data, 0, data.Length);
                        fileStream.Close();
                        // Cuts the folder prefix off the path. If directoryPath has no trailing
                        // separator, as with "C:\\data" and "C:\\data\\a.txt", the name becomes
                        // "\\a.txt".
                        string name = file.Substring(directoryPath.Length);
                        ZipEntry entry = new ZipEntry(name);
                        // Bytes written next go into this newly opened entry, so PutNextEntry must
                        // come before Write.
                        zipStream.PutNextEntry(entry);
                        zipStream.Write(data, 0, data.Length);
                    }
                    // Finish writes the archive's central directory, without which readers cannot
                    // list the entries.
                    zipStream.Finish();
                    zipStream.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }


        /// <summary>
        /// 解压
        /// </summary>
        /// <param name="zipfileName">压缩文件名</param>
        /// <param name="extraPath">解压后路径</param>
        public void UnZip(string zipfileName, string extraPath)
        {
            // The extraction folder is created up front, even if the archive later fails to open.
            if (!Directory.Exists(extraPath))
            {
                Directory.CreateDirectory(extraPath);
            }
            try
            {
                ZipEntry entry;
                using (ZipInputStream s = new ZipInputStream(File.OpenRead(zipfileName)))
                {
                    // GetNextEntry returns null after the last entry, which ends the loop.
                    while ((entry = s.GetNextEntry()) != null)
                    {
                        string fileName = Path.GetFileName(entry.Name);
                        // The check runs before either branch, so a rejected entry throws before
                        // its file or folder exists. Entries extracted earlier stay on disk.
                        if (!IsWithin(extraPath, extraPath + entry.Name))
                        {
                            throw new ZipException("Entry path is outside the extraction folder: " + entry.Name);
                        }
                        // A name ending in a separator has an empty file-name part and is treated
                        // as a folder entry.
                        if (fileName == String.Empty)  //创建空文件夹
                        {
                            Directory.CreateDirectory(extraPath + entry.Name);
                        }
                        if (fileName != String.Empty)
                        {
                            string tempEntryName = entry.Name;
                            tempEntryName.Replace("/", "\\");
                            // An existing file at the target is deleted so the extracted content
                            // replaces it.
                            if (File.Exists(extraPath + tempEntryName))
                            {
                                File.Delete(extraPath + tempEntryName);
                            }
                            //压缩包里没有单独的文件夹条目时，先建好文件所在的文件夹
                            Directory.CreateDirectory(Path.GetDirectoryName(extraPath + tempEntryName));
                            using (FileStream streamWriter = File.Create(extraPath + tempEntryName))
                            {
                                int size = 8192;
                                byte[] data = new byte[size];
                                while (true)
                                {
                                    // Read yields only the current entry's decompressed bytes and
                                    // returns 0 at its end, so this loop copies exactly one entry.
                                    size = s.Read(data, 0, data.Length);
                                    if (size > 0)
                                    {
                                        streamWriter.Write(data, 0, size);
                                    }
                                    else break;
                                }
                                streamWriter.Close();
                                streamWriter.Dispose();
                            }
                        }
                    }
                    s.Close();
                    s.Dispose();
                }
            }
            catch (ZipException ex)
            {
                // Only ZipException is caught here; IO and other exceptions pass out of the method
                // uncaught.
                throw ex;
            }
        }

        private static bool IsWithin(string basePath, string targetPath)
        {
            // The folder's name ends with a separator, so a sibling folder whose name starts
            // with it ("temp\\tom2" beside "temp\\tom") is not taken for it.
            string fullBase = Path.GetFullPath(basePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullTarget = Path.GetFullPath(targetPath);
            // For example, base "C:\\out" becomes "C:\\out\\". An entry "..\\x" resolves to
            // "C:\\x", which does not start with it, so it is rejected.
            return fullTarget.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }
    }
}
