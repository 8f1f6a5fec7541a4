/*
 * Moves student work archives to and from the server's Upload service, creating a new proxy for
 * each call.
 */
using System;
using System.IO;
using EvaluateExe.UploadSvr;

namespace EvaluateExe
{
    /// <summary>
    /// 上传、下载学生作品的压缩文件
    /// </summary>
    public class UploadFile
    {
        /// <summary>
        /// 将 zip 文件上传到 学生ID\文件名
        /// </summary>
        public int UpFile(string zipPath, int studentId)
        {
            // The file name is the part after the last backslash. For example, C:\work\a.zip for
            // student 12 is stored as 12\a.zip. With no backslash, LastIndexOf gives -1 and the
            // whole path is used.
            string fileName = zipPath.Substring(zipPath.LastIndexOf("\\") + 1);
            Upload upload = new Upload();
            return upload.UploadFile(studentId.ToString() + "\\" + fileName, File.ReadAllBytes(zipPath));
        }

        /// <summary>
        /// 下载服务器上的文件到 localPath，成功返回 1，否则返回 0
        /// </summary>
        public int DownFile(string filePath, string localPath)
        {
            Upload upload = new Upload();
            byte[] content = upload.DownloadFile(filePath);
            if (content == null)
            {
                return 0;
            }
            File.WriteAllBytes(localPath, content);
            return 1;
        }
    }
}
