/*
 * Holds a student's id, name, class id and zip file path as properties whose backing fields are
 * static, so every instance reads and writes one shared set of values. Setting a property on one
 * instance changes it for all others.
 */
namespace EvaluateExe
{
    class StudentInfoSave
    {
        private static int _studentid;
        private static string _studentname;
        private static int _classid;
        private static string _zipFile;

        public int studentid
        {
            set { _studentid = value; }
            get { return _studentid; }
        }

        public string studentname
        {
            set { _studentname = value; }
            get { return _studentname; }
        }

        public int classid
        {
            set { _classid = value; }
            get { return _classid; }
        }

        public string zipFile
        {
            set { _zipFile = value; }
            get { return _zipFile; }
        }
    }
}
