// The three web services of the evaluation server's stand-in (see Program.cs).
using System.Data;
using System.IO.Compression;
using System.ServiceModel;
using System.Xml.Serialization;

[ServiceContract(Namespace = "http://tempuri.org/")]
public class EvaluateDataService
{
    readonly Store s;
    public EvaluateDataService(Store store) { s = store; }

    DataRow User(string username, string password, int usertype) =>
        s.Rows(usertype == 1 ? "student" : "teacher").FirstOrDefault(r => (string)r["username"] == username && (string)r["password"] == password);

    [OperationContract]
    public string Login(string username, string password, int usertype)
    {
        lock (s)
        {
            DataRow user = User(username, password, usertype);
            if (user == null) return "";
            string ticket = Guid.NewGuid().ToString("N");
            s.Tickets[ticket] = (usertype, (int)user["id"]);
            return ticket;
        }
    }

    [OperationContract]
    [return: XmlElement("GetLoginInfoResult")]
    public DataSet GetLoginInfo(string username, string password, int usertype)
    {
        lock (s)
        {
            DataRow user = User(username, password, usertype);
            if (user == null) return null;
            IEnumerable<DataRow> classes = usertype == 1
                ? new[] { s.ClassOf(user) }
                : s.TeacherClassIds((int)user["id"]).Select(id => s.Find("class", id));
            return Store.Result("id,truename,username,classid,classname,schoolid", classes.Select(c =>
                new object[] { user["id"], user["truename"], user["username"], c["id"], c["name"], s.SchoolOf(c)["id"] }));
        }
    }

    [OperationContract]
    [return: XmlElement("GetStudentClassInfoResult")]
    public DataSet GetStudentClassInfo(int studentid)
    {
        lock (s)
        {
            DataRow c = s.ClassOf(s.Find("student", studentid));
            return Store.Result("classid,classname,number,schoolid", new[] { new object[] { c["id"], c["name"], s.GradeOf(c)["number"], s.SchoolOf(c)["id"] } });
        }
    }

    [OperationContract]
    [return: XmlElement("GetTeacherClassInfoResult")]
    public DataSet GetTeacherClassInfo(int teacherid, string ticket)
    {
        lock (s)
        {
            s.CheckTicket(teacherid, ticket);
            return Store.Result("classid,classname,gradename,schoolname,schoolid,subject",
                s.Rows("teacherclass").Where(tc => (int)tc["teacherid"] == teacherid).Select(tc =>
                {
                    DataRow c = s.Find("class", (int)tc["classid"]);
                    DataRow school = s.SchoolOf(c);
                    return new object[] { c["id"], c["name"], s.GradeOf(c)["name"], school["name"], school["id"], tc["subject"] };
                }));
        }
    }

    [OperationContract]
    [return: XmlElement("GetTeacherUnitClassInfoResult")]
    public DataSet GetTeacherUnitClassInfo(int teacherid, string ticket)
    {
        lock (s)
        {
            s.CheckTicket(teacherid, ticket);
            HashSet<int> classes = s.TeacherClassIds(teacherid);
            return Store.Result("unitclassid,unitname,classid,grade",
                s.Rows("unitclass").Where(uc => classes.Contains((int)uc["classid"])).Select(uc =>
                {
                    DataRow unit = s.Find("unitname", (int)uc["unitnameid"]);
                    return new object[] { uc["id"], unit["unitname"], uc["classid"], unit["grade"] };
                }));
        }
    }

    [OperationContract]
    [return: XmlElement("GetUnitInfoByTeacherIdResult")]
    public DataSet GetUnitInfoByTeacherId(int teacherid, string ticket)
    {
        lock (s)
        {
            s.CheckTicket(teacherid, ticket);
            return Store.Result("id,truename,costtime,score,modifydate,classname,unitname,grade,studentid,unitclassid,addtime,total,filepath,downloads,modifytimes,classid,evaluate",
                s.TeacherResults(teacherid).Select(u =>
                {
                    DataRow student = s.Find("student", (int)u["studentid"]);
                    DataRow c = s.ClassOf(student);
                    DataRow unit = s.Find("unitname", (int)s.Find("unitclass", (int)u["unitclassid"])["unitnameid"]);
                    return new object[] { u["id"], student["truename"], u["costtime"], u["score"], u["modifydate"], c["name"], unit["unitname"], u["grade"],
                        u["studentid"], u["unitclassid"], u["addtime"], u["total"], u["filepath"], u["downloads"], u["modifytimes"], c["id"], u["evaluate"] };
                }));
        }
    }

    [OperationContract]
    [return: XmlElement("GetAllSubjectInfoByTeacherIdResult")]
    public DataSet GetAllSubjectInfoByTeacherId(int teacherid, string ticket)
    {
        lock (s)
        {
            s.CheckTicket(teacherid, ticket);
            Dictionary<int, DataRow> results = s.TeacherResults(teacherid).ToDictionary(u => (int)u["id"]);
            return Store.Result("classid,unitclassid,subjectclassid,unitinfoid,subjectname,total,score",
                s.Rows("subject").Where(p => results.ContainsKey((int)p["unitinfoid"])).Select(p =>
                {
                    DataRow u = results[(int)p["unitinfoid"]];
                    DataRow part = s.Find("subjectclass", (int)p["subjectclassid"]);
                    return new object[] { s.Find("student", (int)u["studentid"])["classid"], u["unitclassid"], p["subjectclassid"], u["id"], part?["subjectname"] ?? "", p["total"], p["score"] };
                }));
        }
    }

    [OperationContract]
    public int TeacherWriteEvaluateWord(int unitinfoid, string evaluate, string ticket)
    {
        lock (s)
        {
            int teacherid = s.Tickets.TryGetValue(ticket ?? "", out var owner) && owner.type == 2 ? owner.id : 0;
            s.CheckTicket(teacherid, ticket);
            DataRow u = s.TeacherResults(teacherid).FirstOrDefault(r => (int)r["id"] == unitinfoid)
                ?? throw new InvalidOperationException("No result " + unitinfoid + " of this teacher's students");
            u["evaluate"] = evaluate;
            u["modifytimes"] = (int)u["modifytimes"] + 1;
            return 1;
        }
    }

    [OperationContract]
    [return: XmlElement("SearchStudentInfoResult")]
    public DataSet SearchStudentInfo(string truename, int teacherid)
    {
        lock (s)
        {
            HashSet<int> classes = s.TeacherClassIds(teacherid);
            return Store.Result("id,truename,username,classname",
                s.Rows("student").Where(r => classes.Contains((int)r["classid"]) && ((string)r["truename"]).Contains(truename ?? ""))
                    .Select(r => new object[] { r["id"], r["truename"], r["username"], s.ClassOf(r)["name"] }));
        }
    }

    DataSet List(string table, string columns, string key = null, int value = 0)
    {
        lock (s)
        {
            string[] cols = columns.Split(',');
            return Store.Result(columns, s.Rows(table).Where(r => key == null || (int)r[key] == value)
                .Select(r => cols.Select(c => r[c]).ToArray()));
        }
    }

    [OperationContract]
    [return: XmlElement("GetProvinceNameListResult")]
    public DataSet GetProvinceNameList() => List("province", "id,provincename");

    [OperationContract]
    [return: XmlElement("GetCitysByProvinceIdResult")]
    public DataSet GetCitysByProvinceId(int provinceid) => List("city", "id,cityname", "provinceid", provinceid);

    [OperationContract]
    [return: XmlElement("GetAreaByCityIdResult")]
    public DataSet GetAreaByCityId(int cityid) => List("area", "id,areaname", "cityid", cityid);

    [OperationContract]
    [return: XmlElement("SearchSchoolInfoResult")]
    public DataSet SearchSchoolInfo(int areaid) => List("school", "id,name", "areaid", areaid);

    [OperationContract]
    public int GetAreaIdBySchoolId(int schoolid)
    {
        lock (s) return (int)s.Find("school", schoolid)["areaid"];
    }

    [OperationContract]
    [return: XmlElement("GetGradesBySchollIdResult")]
    public DataSet GetGradesBySchollId(int schoolid) => List("grade", "id,name", "schoolid", schoolid);

    [OperationContract]
    [return: XmlElement("GetClassInfoBySchollIdResult")]
    public DataSet GetClassInfoBySchollId(int schoolid)
    {
        lock (s)
        {
            return Store.Result("id,name,gradeid", s.Rows("class").Where(c => (int)s.GradeOf(c)["schoolid"] == schoolid)
                .Select(c => new object[] { c["id"], c["name"], c["gradeid"] }));
        }
    }

    [OperationContract]
    public int CheckUserNameIsExists(string username)
    {
        lock (s) return s.Rows("student").Concat(s.Rows("teacher")).Any(r => (string)r["username"] == username) ? 1 : 0;
    }

    [OperationContract]
    public int AddStudentInfo(string username, string password, string truename, string question, string answer, int classid, int sex, DateTime birthday)
    {
        lock (s) return (int)s.Add("student", username, password, truename, classid, question, answer, sex, birthday)["id"];
    }

    [OperationContract]
    public int GetUnitNameIdByName(string unitname, int grade)
    {
        lock (s) return s.Rows("unitname").Where(r => (string)r["unitname"] == unitname && (int)r["grade"] == grade).Select(r => (int)r["id"]).FirstOrDefault();
    }

    [OperationContract]
    public int GetUnitClassIdByNameidClassid(int classid, int unitnameid)
    {
        lock (s)
        {
            DataRow uc = s.Rows("unitclass").FirstOrDefault(r => (int)r["classid"] == classid && (int)r["unitnameid"] == unitnameid)
                ?? s.Add("unitclass", unitnameid, classid);
            return (int)uc["id"];
        }
    }

    [OperationContract]
    public int AddUnitInfo(int grade, int studentid, int unitclassid, int costtime, int score)
    {
        lock (s) return (int)s.Add("unitinfo", studentid, unitclassid, grade, costtime, score, 0, DateTime.Now, DateTime.Now, "", 0, 0, "")["id"];
    }

    [OperationContract]
    public int GetSubjectClassIdByName(string subjectname, int unitnameid)
    {
        lock (s) return s.Rows("subjectclass").Where(r => (string)r["subjectname"] == subjectname && (int)r["unitnameid"] == unitnameid).Select(r => (int)r["id"]).FirstOrDefault();
    }

    [OperationContract]
    public int AddSubject(int unitinfoid, int subjectclassid, int total, int score)
    {
        lock (s)
        {
            DataRow u = s.Find("unitinfo", unitinfoid);
            u["total"] = (int)u["total"] + total;
            return (int)s.Add("subject", unitinfoid, subjectclassid, total, score)["id"];
        }
    }

    [OperationContract]
    public int UpdateFilePathWithUnitInfo(int unitinfoid, string filepath)
    {
        lock (s) s.Find("unitinfo", unitinfoid)["filepath"] = filepath;
        return 1;
    }

    [OperationContract]
    [return: XmlElement("SearchUnitInfoResult")]
    public DataSet SearchUnitInfo(int grade, int studentid, int unitclassid, int classid)
    {
        lock (s)
        {
            return Store.Result("id,studentid,score,costtime", s.Rows("unitinfo").Where(u =>
                    (int)u["grade"] == grade && (int)u["unitclassid"] == unitclassid
                    && (studentid == -1 || (int)u["studentid"] == studentid)
                    && (int)s.Find("student", (int)u["studentid"])["classid"] == classid)
                .Select(u => new object[] { u["id"], u["studentid"], u["score"], u["costtime"] }));
        }
    }
}

[ServiceContract(Namespace = "http://tempuri.org/")]
public class UnitInfo
{
    readonly Store s;
    public UnitInfo(Store store) { s = store; }

    /// <summary>The DataSet's XML with its schema, GZip-compressed.</summary>
    static byte[] Compress(DataSet ds)
    {
        MemoryStream ms = new MemoryStream();
        using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress))
        {
            ds.WriteXml(zip, XmlWriteMode.WriteSchema);
        }
        return ms.ToArray();
    }

    [OperationContract]
    public byte[] GetUnitInfoListByStudentId(int studentid)
    {
        lock (s)
        {
            return Compress(Store.Result("id,unitname,score,evaluate,filepath", s.Rows("unitinfo").Where(u => (int)u["studentid"] == studentid)
                .Select(u => new object[] { u["id"], s.Find("unitname", (int)s.Find("unitclass", (int)u["unitclassid"])["unitnameid"])["unitname"], u["score"], u["evaluate"], u["filepath"] })));
        }
    }

    [OperationContract]
    public byte[] GetClassListBySchoolidAndGradeNum(int schoolid, int gradenum)
    {
        lock (s)
        {
            return Compress(Store.Result("classid,classname", s.Rows("class").Where(c =>
                    (int)s.GradeOf(c)["schoolid"] == schoolid && (int)s.GradeOf(c)["number"] == gradenum)
                .Select(c => new object[] { c["id"], c["name"] })));
        }
    }
}

[ServiceContract(Namespace = "http://tempuri.org/")]
public class Upload
{
    readonly Store s;
    public Upload(Store store) { s = store; }

    /// <summary>Stores the bytes under the relative path, such as 12\work1.zip.</summary>
    [OperationContract]
    public int UploadFile(string filepath, byte[] content)
    {
        string path = s.FilePath(filepath);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, content);
        return 1;
    }

    [OperationContract]
    public byte[] DownloadFile(string filepath)
    {
        string path = s.FilePath(filepath);
        return File.Exists(path) ? File.ReadAllBytes(path) : null;
    }
}
