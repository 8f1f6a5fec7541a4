// Stand-in for the learning module play.exe, a separate program of the learning disc that
// can't be had here. Each start appends one line to play.log beside it: its arguments and,
// when present, the text of viewsingle.dat.
using System;
using System.IO;
using System.Text;

namespace play
{
    static class Program
    {
        static void Main(string[] args)
        {
            // Started through a path with backslashes, the runtime's base folder need not be this
            // program's own folder: take it from the command line.
            string exe = Environment.GetCommandLineArgs()[0].Replace('\\', '/');
            string dir = Path.GetDirectoryName(Path.GetFullPath(exe));
            string line = string.Join(" ", args);
            string view = Path.Combine(dir, "viewsingle.dat");
            if (File.Exists(view))
            {
                line += " " + File.ReadAllText(view, Encoding.GetEncoding("gb2312")).Replace("\r\n", " ");
            }
            File.AppendAllText(Path.Combine(dir, "play.log"), line + Environment.NewLine, Encoding.UTF8);
        }
    }
}
