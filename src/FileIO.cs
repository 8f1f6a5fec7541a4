/*
 * Helpers for the program's gb2312 text files: find the first line with a given prefix, cut the
 * text after a marker, or overwrite a file with bytes. The first two are used together. For
 * example, the line "#name:张三" is found by "#name", and cutting it at ":" gives "张三".
 */
using System;
using System.IO;
using System.Text;

namespace EvaluateExe
{
    /// <summary>
    /// 读写程序的数据文件（grade.dat、modiurl.dat、logfiles.dat、record.txt 等，gb2312 编码）
    /// </summary>
    public class FileIO
    {
        /// <summary>
        /// 读取文件中以 symbol 开头的第一行，没有则返回 String.Empty
        /// </summary>
        public string ReadFileByLineSymbol(string path, string symbol)
        {
            string[] lines = File.ReadAllLines(path, Encoding.GetEncoding("gb2312"));
            foreach (string line in lines)
            {
                if (line.StartsWith(symbol))
                {
                    return line;
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// 返回 text 中第一个 symbol 之后的文字
        /// </summary>
        public string SubStringWithSymbol(string text, string symbol)
        {
            int pos = text.IndexOf(symbol);
            // A missing marker gives String.Empty rather than an exception. This includes the
            // String.Empty that ReadFileByLineSymbol returns when no line matches.
            if (pos < 0)
            {
                return String.Empty;
            }
            return text.Substring(pos + symbol.Length);
        }

        /// <summary>
        /// 将字节写入文件，已有的文件被替换
        /// </summary>
        public void WriteFile(string path, byte[] data)
        {
            File.WriteAllBytes(path, data);
        }
    }
}
