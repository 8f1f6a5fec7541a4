/*
 * Wraps one EvaluateDataService proxy so the rest of the program reaches the evaluation server
 * through a single object. Each service method passes its arguments and the server's result
 * straight through. The teacher queries and TeacherWriteEvaluateWord take as their last argument
 * the ticket string that Login returns. RetrieveDataSet, savexml and Open work locally: they
 * unpack a GZip-compressed XML payload, and write or read a data set file with its schema so that
 * column types survive the round trip.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using EvaluateExe.EvaluateDataSvr;

namespace EvaluateExe
{
    /// <summary>
    /// 数据访问层：调用评价服务，读写离线的 xml 数据文件
    /// </summary>
    public class DataLayer
    {
        /// <summary>
        /// One proxy is created with each DataLayer and reused for every call made through that
        /// instance.
        /// </summary>
        private EvaluateDataService svr = new EvaluateDataService();

        /// <summary>
        /// 登录，返回票据
        /// </summary>
        public string Login(string userName, string password, int userType)
        {
            return svr.Login(userName, password, userType);
        }

        /// <summary>
        /// 登录信息，用户名或密码不对时为 null
        /// </summary>
        public DataSet GetLoginInfo(string userName, string password, int userType)
        {
            return svr.GetLoginInfo(userName, password, userType);
        }

        public DataSet GetTeacherClassInfo(int teacherId, string ticket)
        {
            return svr.GetTeacherClassInfo(teacherId, ticket);
        }

        public DataSet GetTeacherUnitClassInfo(int teacherId, string ticket)
        {
            return svr.GetTeacherUnitClassInfo(teacherId, ticket);
        }

        public DataSet GetUnitInfoByTeacherId(int teacherId, string ticket)
        {
            return svr.GetUnitInfoByTeacherId(teacherId, ticket);
        }

        public DataSet GetAllSubjectInfoByTeacherId(int teacherId, string ticket)
        {
            return svr.GetAllSubjectInfoByTeacherId(teacherId, ticket);
        }

        /// <summary>
        /// 保存老师的评价
        /// </summary>
        public int TeacherWriteEvaluateWord(int unitinfoid, string evaluate, string ticket)
        {
            return svr.TeacherWriteEvaluateWord(unitinfoid, evaluate, ticket);
        }

        /// <summary>
        /// 还原服务返回的压缩数据集（带架构的 xml，GZip 压缩）
        /// </summary>
        public DataSet RetrieveDataSet(byte[] buffer)
        {
            // A null buffer gives a null data set rather than an exception, so callers must check
            // the result for null.
            if (buffer == null)
            {
                return null;
            }
            DataSet ds = new DataSet();
            // The XML is read straight from the decompressing stream. ReadSchema lets the embedded
            // schema define the tables and column types before any rows load.
            using (GZipStream zip = new GZipStream(new MemoryStream(buffer), CompressionMode.Decompress))
            {
                ds.ReadXml(zip, XmlReadMode.ReadSchema);
            }
            return ds;
        }

        /// <summary>
        /// 将数据集连同架构保存为 xml 文件
        /// </summary>
        public void savexml(DataSet ds, string path)
        {
            ds.WriteXml(path, XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// 读取保存的 xml 数据文件
        /// </summary>
        public DataSet Open(string path)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(path, XmlReadMode.ReadSchema);
            return ds;
        }
    }
}
