// Stand-in for the evaluation web server, which can't be had: the three SOAP services
// EvaluateDataService, UnitInfo and Upload that the program's proxies call, on http://localhost:18080.
// The tables live in memory, loaded at each start from seed.xml; uploaded files go to a new
// temporary folder. Every answer is computed from those tables and files.
using System.Data;
using SoapCore;

var store = new Store(Path.Combine(AppContext.BaseDirectory, "seed.xml"));
var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.Services.AddSoapCore();
builder.Services.AddSingleton(store);
builder.Services.AddSingleton<EvaluateDataService>();
builder.Services.AddSingleton<UnitInfo>();
builder.Services.AddSingleton<Upload>();
var app = builder.Build();
((IApplicationBuilder)app).UseSoapEndpoint<EvaluateDataService>("/evaluateweb/EvaluateDataService.asmx", new SoapEncoderOptions(), SoapSerializer.XmlSerializer);
((IApplicationBuilder)app).UseSoapEndpoint<UnitInfo>("/evaluateweb/UnitInfo.asmx", new SoapEncoderOptions(), SoapSerializer.XmlSerializer);
((IApplicationBuilder)app).UseSoapEndpoint<Upload>("/evaluateweb/upload.asmx", new SoapEncoderOptions(), SoapSerializer.XmlSerializer);
app.Run("http://localhost:18080");

/// <summary>The server's tables, the tickets it gave out and the folder of uploaded files.</summary>
public class Store
{
    static readonly string[] Schema =
    {
        "province:id,provincename",
        "city:id,cityname,provinceid",
        "area:id,areaname,cityid",
        "school:id,name,areaid",
        "grade:id,name,schoolid,number",
        "class:id,name,gradeid",
        "teacher:id,username,password,truename",
        "teacherclass:teacherid,classid,subject",
        "student:id,username,password,truename,classid,question,answer,sex,birthday",
        "unitname:id,unitname,grade",
        "unitclass:id,unitnameid,classid",
        "subjectclass:id,subjectname,unitnameid",
        "unitinfo:id,studentid,unitclassid,grade,costtime,score,total,addtime,modifydate,filepath,downloads,modifytimes,evaluate",
        "subject:id,unitinfoid,subjectclassid,total,score",
    };

    public readonly DataSet Db = new DataSet("evaluate");
    public readonly Dictionary<string, (int type, int id)> Tickets = new();
    public readonly string FileRoot = Directory.CreateTempSubdirectory("evaluate-files").FullName;

    public Store(string seedPath)
    {
        foreach (string line in Schema)
        {
            string[] parts = line.Split(':');
            DataTable t = Db.Tables.Add(parts[0]);
            foreach (string col in parts[1].Split(','))
            {
                t.Columns.Add(col, ColumnType(col)).ColumnMapping = MappingType.Attribute;
            }
        }
        Db.ReadXml(seedPath, XmlReadMode.IgnoreSchema);
    }

    /// <summary>Ids, numbers and scores are int, dates DateTime, the rest string.</summary>
    public static Type ColumnType(string name)
    {
        if (name.EndsWith("id") || name is "number" or "grade" or "sex" or "costtime" or "score" or "total" or "downloads" or "modifytimes")
            return typeof(int);
        if (name is "birthday" or "addtime" or "modifydate")
            return typeof(DateTime);
        return typeof(string);
    }

    public IEnumerable<DataRow> Rows(string table) => Db.Tables[table].Rows.Cast<DataRow>();

    public DataRow Find(string table, int id) => Rows(table).FirstOrDefault(r => (int)r["id"] == id);

    public DataRow Add(string table, params object[] values)
    {
        int id = Rows(table).Select(r => (int)r["id"]).DefaultIfEmpty(0).Max() + 1;
        return Db.Tables[table].Rows.Add(new object[] { id }.Concat(values).ToArray());
    }

    /// <summary>A DataSet of one table; columns are "name" items, typed as in the store.</summary>
    public static DataSet Result(string columns, IEnumerable<object[]> rows)
    {
        DataSet ds = new DataSet("NewDataSet");
        DataTable t = ds.Tables.Add("Table");
        foreach (string col in columns.Split(','))
        {
            t.Columns.Add(col, ColumnType(col));
        }
        foreach (object[] row in rows)
        {
            t.Rows.Add(row);
        }
        return ds;
    }

    public DataRow ClassOf(DataRow student) => Find("class", (int)student["classid"]);

    public DataRow GradeOf(DataRow cls) => Find("grade", (int)cls["gradeid"]);

    public DataRow SchoolOf(DataRow cls) => Find("school", (int)GradeOf(cls)["schoolid"]);

    public HashSet<int> TeacherClassIds(int teacherId) =>
        Rows("teacherclass").Where(r => (int)r["teacherid"] == teacherId).Select(r => (int)r["classid"]).ToHashSet();

    /// <summary>Refuses (SOAP fault) a ticket that does not belong to that teacher.</summary>
    public void CheckTicket(int teacherId, string ticket)
    {
        if (ticket == null || !Tickets.TryGetValue(ticket, out var owner) || owner != (2, teacherId))
            throw new InvalidOperationException("The ticket does not belong to teacher " + teacherId);
    }

    /// <summary>The results of students in the teacher's classes.</summary>
    public IEnumerable<DataRow> TeacherResults(int teacherId)
    {
        HashSet<int> classes = TeacherClassIds(teacherId);
        return Rows("unitinfo").Where(r => Find("student", (int)r["studentid"]) is DataRow s && classes.Contains((int)s["classid"]));
    }

    public string FilePath(string relative) =>
        Path.Combine(new[] { FileRoot }.Concat(relative.Split('\\', '/').Where(p => p != "" && p != "." && p != "..")).ToArray());
}
