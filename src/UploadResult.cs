/*
 * Reads a tagged result text file and records its data through the EvaluateDataService methods:
 * first a unit info record, then one subject row per exercise. It then uploads a zip and stores
 * that zip's server-relative path against the new unit record. ReadAllResult fills the shared
 * fields (student id, zip name, unit info id), and uploadFiles reads them, so uploadFiles depends
 * on ReadAllResult having set them first. GetResultFilePath and IsStudentIdentity read settings
 * from logfiles.dat beside the executable. ZipFile uses GetResultFilePath to locate the file it
 * compresses.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using EvaluateExe.EvaluateDataSvr;
namespace EvaluateExe
{
    public class UploadResult
    {
        /// <summary>
        /// Settings file kept in the executable's startup directory; both GetResultFilePath and
        /// IsStudentIdentity read tagged lines from it.
        /// </summary>
        private string logfilePath = System.Windows.Forms.Application.StartupPath + "\\" + "logfiles.dat";
        private string _resultFilePath;
        private FileIO fileio;
        private string tmpStr;

        private int _id;
        private int _classid;
        private int _gradeNum;
        private int _unitScore;
        private string _unitname;
        private int _unitnameid;
        private int _unitclassid;
        private int _unitinfoid;//main key
        private int _unitCostTime;
        private int _subjectclassid;
        private string _subjectName;
        private int _subjectid;
        private int _partTotal;
        private int _partScore;
        string[] _subjectResultList;
        string _zipFileName="";
        public string GetResultFilePath()
        {
            tmpStr = "";
            try
            {
                fileio = new FileIO();
                tmpStr = fileio.ReadFileByLineSymbol(logfilePath,"#unitpath");
                // When no "#unitpath" value comes back, the empty string is returned as is rather
                // than being turned into a bare startup path.
                if (tmpStr == string.Empty)
                {
                    return tmpStr;
                }
                // The text after ":" is treated as a path relative to the startup directory.
                tmpStr = fileio.SubStringWithSymbol(tmpStr,":");
                tmpStr = Application.StartupPath+"\\"+tmpStr;
               
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return tmpStr;
        
        }
        /// <summary>
        /// 按照identity的值，判断是否是学生。
        /// </summary>
        /// <returns></returns>
        private bool IsStudentIdentity()
        {
            bool isStudentIdentity = false;
            // A missing settings file means the user is not treated as a student.
            if (!File.Exists(logfilePath))
            {
                return isStudentIdentity;
            }
            try
            {
                fileio = new FileIO();
                tmpStr = fileio.ReadFileByLineSymbol(logfilePath, "#type");
                tmpStr = fileio.SubStringWithSymbol(tmpStr, ":");
                // Only a "#type" value of 1 counts as a student; a parse failure is swallowed by
                // the empty catch and also yields false.
                if (int.Parse(tmpStr) == 1)
                {
                    isStudentIdentity = true;
                }
                else
                {
                    isStudentIdentity = false;
                }
            }
            catch
            { }
            return isStudentIdentity;
          
        }
       
        #region getter and setter
        public string resultFilePath
        {
            get
            {
                return _resultFilePath;
            }
            set
            {
                _resultFilePath = value;
            }
        }

        /// <summary>
        /// Read-only; it holds the id that AddUnitInfo returned during ReadAllResult, or 0 before
        /// that call.
        /// </summary>
        public int unitinfoid
        {
            get
            {
                return _unitinfoid;
            }
        }

        public int studentid
        {
            get
            {
                return _id;
            }
        }
        #endregion
        /// <summary>
        /// Returns -1 when offline without contacting the service, -2 when uploadFiles gives an
        /// empty path, and 1 on success; parse and service errors propagate to the caller.
        /// </summary>
        public int ReadAllResult(string txtfilepath,int studentId, string zipFileName)
        {
            if (!Program.isOnline)
            {
                return -1;
            }
            _zipFileName = zipFileName;
            try
            {
                fileio = new FileIO();
                resultFilePath = txtfilepath;
                _id = studentId;

              EvaluateDataService dataService = new EvaluateDataService();
                //get class info use studentid
                DataSet tmpDataSet = dataService.GetStudentClassInfo(_id);
                // Uses the first row of the first returned table; a missing row or a non-numeric
                // classid throws.
                _classid = int.Parse(tmpDataSet.Tables[0].Rows[0]["classid"].ToString());
                
                _unitname = fileio.ReadFileByLineSymbol(resultFilePath, "#unit");
                _unitname = fileio.SubStringWithSymbol(_unitname, ":");
                // The "#unit" value is split on '_' as grade then name, e.g. "3_Fractions" gives
                // grade 3 and unit name "Fractions"; any further parts are ignored.
                string[] tmpRes = _unitname.Split('_');
                _unitname = tmpRes[1];
                _gradeNum = int.Parse(tmpRes[0]);

                tmpStr = fileio.ReadFileByLineSymbol(resultFilePath, "#score");
                tmpStr = fileio.SubStringWithSymbol(tmpStr, ":");
                _unitScore = int.Parse(tmpStr);

                tmpStr = fileio.ReadFileByLineSymbol(resultFilePath, "#costtime");
                tmpStr = fileio.SubStringWithSymbol(tmpStr, ":");
                // Only the token before the first space is parsed, e.g. "120 x" gives a cost time
                // of 120.
                tmpRes = tmpStr.Split(' ');
                _unitCostTime = int.Parse(tmpRes[0]);

                //get unit name id
                _unitnameid = dataService.GetUnitNameIdByName(_unitname, _gradeNum);
                //get unit class id
                _unitclassid = dataService.GetUnitClassIdByNameidClassid(_classid, _unitnameid);

                //add unitinfo
                _unitinfoid = dataService.AddUnitInfo(_gradeNum, _id, _unitclassid, _unitCostTime, _unitScore);
                
                // Tags are built as "#Ex0" plus i, so i=1 reads "#Ex01" and i=10 reads "#Ex010".
                // The loop stops at the first missing tag and reads at most 49 exercises.
                for (int i = 1; i < 50; i++)
                {
                    tmpStr = fileio.ReadFileByLineSymbol(resultFilePath, "#Ex0" + i.ToString());
                    if (tmpStr == string.Empty)
                    {
                        i = i - 1;//last has Exercise
                        break;
                    }
                    tmpStr = fileio.SubStringWithSymbol(tmpStr, ":");
                    // Each exercise value has the form name|total|score, e.g. "Reading|10|8" gives
                    // a part total of 10 and a part score of 8.
                    _subjectResultList = tmpStr.Split('|');
                    _subjectName = _subjectResultList[0];
                    _partTotal = int.Parse(_subjectResultList[1]);
                    _partScore = int.Parse(_subjectResultList[2]);
                    //get subject class id
                    _subjectclassid = dataService.GetSubjectClassIdByName(_subjectName, _unitnameid);
                    // Each subject row is linked to the _unitinfoid created above, so AddUnitInfo
                    // must run before this loop.
                    _subjectid = dataService.AddSubject(_unitinfoid, _subjectclassid, _partTotal, _partScore);//add subject infomation
                }
                //准备File的域
                string zipfileSaveUrl=uploadFiles();
                // The unit info record is only updated with the zip location when uploadFiles
                // returns a non-empty path.
                if (zipfileSaveUrl!=string.Empty)
                {
                dataService.UpdateFilePathWithUnitInfo(_unitinfoid, zipfileSaveUrl);
                }
                else {
                    return -2;//文件上传失败
                }
            }
            catch (Exception ex)
            {
                throw(ex);
            }
            return 1;
        }
        public string uploadFiles()
        {
            string zipfileSaveUrl = "";
            try
            {
                string fileName;
                UploadFile uploadclass = new UploadFile();
                uploadclass.UpFile(_zipFileName, studentid);
                fileName = _zipFileName.Substring(_zipFileName.LastIndexOf("\\") + 1);
                zipfileSaveUrl = studentid + "\\" + fileName;
            }
            catch (Exception ex)
            {
                
                throw ex;
            }
            return zipfileSaveUrl;
        }
        public string ZipFile()
        {
            string zipFilePath = "";
            try
            {
                string path,tmpString;
                string []tmpList;
                // Splits on both '\\' and the platform separator so that the last folder name is
                // found either way.
                char []splitchars = {'\\', Path.DirectorySeparatorChar};
                Zip z = new Zip();
                string filenamePath = this.GetResultFilePath();
               
                // An empty result path from GetResultFilePath makes Directory.GetParent throw, and
                // the catch rethrows that exception to the caller.
                path = Directory.GetParent(filenamePath).ToString();//get parent directory
                tmpList=path.Split(splitchars);
                tmpString = tmpList[tmpList.Length-1];
                
                path = Directory.GetParent(path).ToString();
                path = path + "\\";

                 bool bResult = z.CreateZipFile(path + tmpString + ".zip", filenamePath);//返回是否压缩成功
                if (!bResult)
                {
                    return string.Empty;
                }
                zipFilePath = path + tmpString + ".zip";
            }
            catch (Exception ex)
            {
                
                throw(ex);
            }
            return zipFilePath;
        }
        

    }
}
