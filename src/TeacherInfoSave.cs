/*
 * Holds the current teacher's details (id, name, grade, school, and the current class and unit
 * class), so any code can read them by creating a new TeacherInfoSave. Until a setter runs, the
 * int properties read 0 and the strings read null.
 */
namespace EvaluateExe
{
    /// <summary>
    /// Backing fields are static, so every instance reads and writes one shared set of values
    /// across the whole process.
    /// </summary>
    public class TeacherInfoSave
    {
        /// <summary>
        /// The class has no reset, so values from an earlier login stay until a setter overwrites
        /// them.
        /// </summary>
        private static int _teacherid;
        private static string _teachername;
        private static int _grade;
        private static int _schoolid;
        private static int _classid;
        private static string _classname;
        private static int _unitclassid;
        private static string _unitname;

        public int teacherid
        {
            set { _teacherid = value; }
            get { return _teacherid; }
        }

        public string teachername
        {
            set { _teachername = value; }
            get { return _teachername; }
        }

        public int grade
        {
            set { _grade = value; }
            get { return _grade; }
        }

        public int schoolid
        {
            set { _schoolid = value; }
            get { return _schoolid; }
        }

        public int classid
        {
            set { _classid = value; }
            get { return _classid; }
        }

        public string classname
        {
            set { _classname = value; }
            get { return _classname; }
        }

        public int unitclassid
        {
            set { _unitclassid = value; }
            get { return _unitclassid; }
        }

        public string unitname
        {
            set { _unitname = value; }
            get { return _unitname; }
        }
    }
}
