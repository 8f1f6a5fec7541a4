/*
 * Lets a teacher pick a class and then a unit, working from local files. On load it reads the
 * current grade number from grade.dat and keeps only the classes in xmldata\Classes.xml whose
 * grade matches that number. Each class choice reloads xmldata\UnitNames.xml and lists that
 * class's units for the same grade number, and the view button is enabled only when some exist.
 * The class table field backs the class combo box row for row, and curGradeNum must be read before
 * either list is filtered. View opens PerUnitInfo and hides this form, while exit opens Teacher
 * and disposes this form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace EvaluateExe
{
    public partial class ViewStudentRecord : Form
    {
        public ViewStudentRecord()
        {
            InitializeComponent();
        }

        //返回
        private void btnReturn_Click(object sender, EventArgs e)
        {
            // Opens a new Teacher window first; this form is then disposed rather than hidden,
            // unlike the view button's path.
            Teacher t = new Teacher();
            t.Show();
            this.Dispose();
        }

        private int _teacherId;
        public int englishTeacherId
        {
            get { return _teacherId; }
            set { _teacherId = value; }
        }

        /// <summary>
        /// Classes.xml and UnitNames.xml are both read from the xmldata folder under the program's
        /// start directory.
        /// </summary>
        private string savePath = System.Windows.Forms.Application.StartupPath + @"\xmldata\";
        private string offLineClassFile = "Classes.xml";
        private string offLineUnitFile = "UnitNames.xml";

        private int _classid;
        private int curGradeNum = 0;

        private DataSet ds;
        private DataTable table;
        private DataLayer dl;

        /// <summary>
        /// Builds the filtered class table, binds it and loads units for the first class. Any
        /// exception inside, including a missing file or bad grade text, disables the view button
        /// and shows a read-error message.
        /// </summary>
        private void ViewStudentRecord_Load(object sender, EventArgs e)
        {
            dl = new DataLayer();
            ds = dl.Open(savePath + offLineClassFile);
            table = new DataTable();
            table.Columns.Add("classid");
            table.Columns.Add("classname");
            string[] row;
            // A grade name's index plus one gives its school grade, 1 to 6. A name not in this
            // list leaves 0, which counts as grade 1.
            string[] arrGrade = { "一年级", "二年级", "三年级", "四年级", "五年级", "六年级" };
            int gradeNumber = 0;
            try
            {
                ReadGradeNumber();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    row = new string[] { "", "" };
                    gradeNumber = 0;
                    string curClassObject = ds.Tables[0].Rows[i]["schoolname"].ToString();
                    curClassObject = curClassObject + ">" + ds.Tables[0].Rows[i]["gradename"].ToString();
                    curClassObject = curClassObject + ">" + ds.Tables[0].Rows[i]["classname"].ToString();
                    string curGradeName = ds.Tables[0].Rows[i]["gradename"].ToString();
                    for (int j = 0; j < arrGrade.Length; j++)
                    {
                        if (curGradeName == arrGrade[j])
                        {
                            gradeNumber = j;
                            break;
                        }
                    }
                    gradeNumber++;

                    // Each school grade owns two values of curGradeNum, and grade g accepts (2g-2,
                    // 2g]. For example, curGradeNum 3 with 二年级 gives gradeNumber 2, and 2 < 3 <= 4
                    // keeps the row; with 一年级, 0 < 3 <= 2 fails.
                    if (curGradeNum > (gradeNumber - 1) * 2 && curGradeNum <= gradeNumber * 2)
                    {
                        row[0] = ds.Tables[0].Rows[i]["classid"].ToString();
                        row[1] = curClassObject;
                        table.Rows.Add(row);
                    }
                }

                this.cbBoxClasses.DataSource = null;
                // With no matching class, both lists and the view button are disabled and the
                // message label explains why.
                if (table.Rows.Count == 0)
                {
                    cbBoxClasses.Enabled = false;
                    cbBoxUnitName.Enabled = false;
                    picBoxView.Image = EvaluateLocal.chakanbtnimgh1;
                    picBoxView.Enabled = false;
                    lblMessage.Text = "抱歉，数据显示还没有您所教本年级的班级成绩。";
                }
                else
                {
                    lblMessage.Text = "";
                    this.cbBoxClasses.DataSource = table;
                    this.cbBoxClasses.DisplayMember = "classname";
                    this.cbBoxClasses.ValueMember = "classid";

                    // Selecting index 0 and reading the class id from the same table row loads the
                    // first class's units here rather than relying on the change handler.
                    this.cbBoxClasses.SelectedIndex = 0;
                    int selectedIndex = cbBoxClasses.SelectedIndex;

                    _classid = int.Parse(table.Rows[selectedIndex]["classid"].ToString());
                    UpdateClassUnitNames(_classid);
                }
            }
            catch (Exception)
            {
                picBoxView.Image = EvaluateLocal.chakanbtnimgh1;
                picBoxView.Enabled = false;
                MessageBox.Show(this, "读取数据时出错", EvaluateLocal.productName);
            }
        }

        /// <summary>
        /// Reads the "#grade" line of grade.dat and parses the text after ":". Load calls this
        /// inside its try block, so a missing file or a parse failure there shows the read error.
        /// </summary>
        private void ReadGradeNumber()
        {
            // Starts at 1, so if the parse below throws, the field holds 1 while Load's catch
            // runs.
            curGradeNum = 1;
            FileIO f = new FileIO();
            string gradeText = f.ReadFileByLineSymbol(Application.StartupPath + "\\grade.dat", "#grade");
            gradeText = f.SubStringWithSymbol(gradeText, ":");
            curGradeNum = int.Parse(gradeText);
            f = null;

            // Values 1 to 12 pick the matching grade banner; anything else falls back to the first
            // one.
            switch (curGradeNum)
            {
                case 1:
                    picBoxGrade.Image = EvaluateLocal.main01;
                    break;
                case 2:
                    picBoxGrade.Image = EvaluateLocal.main02;
                    break;
                case 3:
                    picBoxGrade.Image = EvaluateLocal.main03;
                    break;
                case 4:
                    picBoxGrade.Image = EvaluateLocal.main04;
                    break;
                case 5:
                    picBoxGrade.Image = EvaluateLocal.main05;
                    break;
                case 6:
                    picBoxGrade.Image = EvaluateLocal.main06;
                    break;
                case 7:
                    picBoxGrade.Image = EvaluateLocal.main07;
                    break;
                case 8:
                    picBoxGrade.Image = EvaluateLocal.main08;
                    break;
                case 9:
                    picBoxGrade.Image = EvaluateLocal.main09;
                    break;
                case 10:
                    picBoxGrade.Image = EvaluateLocal.main10;
                    break;
                case 11:
                    picBoxGrade.Image = EvaluateLocal.main11;
                    break;
                case 12:
                    picBoxGrade.Image = EvaluateLocal.main12;
                    break;
                default:
                    picBoxGrade.Image = EvaluateLocal.main01;
                    break;
            }
        }

        /// <summary>
        /// Loads units for one class at curGradeNum and binds them to the unit combo, turning the
        /// view button on or off by whether any were found. It overwrites the ds field with the
        /// unit data; the class list is unaffected because its rows were already copied into table.
        /// Any exception empties the list and disables view.
        /// </summary>
        private void UpdateClassUnitNames(int tmpclassid)
        {
            try
            {
                dl = new DataLayer();
                ds = dl.Open(savePath + offLineUnitFile);
                // A file that yields no tables leaves no units to choose, so the list is cleared
                // and view is disabled.
                if (ds.Tables.Count == 0)
                {
                    this.cbBoxUnitName.Items.Clear();
                    this.cbBoxUnitName.DataSource = null;
                    picBoxView.Image = EvaluateLocal.chakanbtnimgh1;
                    picBoxView.Enabled = false;
                    return;
                }
                this.cbBoxUnitName.DataSource = null;
                // Only rows for this class and the current grade number are kept; for class 5 at
                // grade 3 the filter reads "classid=5 and grade=3".
                DataRow[] rows = ds.Tables[0].Select("classid=" + tmpclassid + " and grade=" + curGradeNum);
                // Clone copies the schema only. ImportRow then copies each matched row, because a
                // row that belongs to one table cannot be added to another directly.
                DataTable dt = ds.Tables[0].Clone();
                dt.Clear();
                foreach (DataRow dr in rows)
                {
                    dt.ImportRow(dr);
                }
                this.cbBoxUnitName.DataSource = dt;
                this.cbBoxUnitName.DisplayMember = "unitname";
                this.cbBoxUnitName.ValueMember = "unitclassid";

                if (dt.Rows.Count == 0 )
                {
                    this.cbBoxUnitName.DataSource = null; 
                    picBoxView.Image = EvaluateLocal.chakanbtnimgh1;
                    picBoxView.Enabled = false;
                }
                else
                {
                    this.cbBoxUnitName.SelectedIndex = 0;
                    picBoxView.Image = EvaluateLocal.chakanbtnimg;
                    picBoxView.Enabled = true;
                }
            }
            catch (Exception)
            {
                this.cbBoxUnitName.DataSource = null;
                picBoxView.Image = EvaluateLocal.chakanbtnimgh1;
                picBoxView.Enabled = false;
            }
        }

        /// <summary>
        /// Reloads units for the newly selected class. Index -1 occurs while the combo is unbound;
        /// any other index maps straight into table because the combo is bound to it. A class id of
        /// 0 skips the reload, and all exceptions are ignored.
        /// </summary>
        private void cbBoxClasses_SelectedIndexChanged(object sender, EventArgs e)
        {
            int curindex = -1;
            try
            {
                curindex = this.cbBoxClasses.SelectedIndex;
                if (curindex < 0)
                {
                    return;
                }
                _classid = int.Parse(table.Rows[curindex]["classid"].ToString());
              
                if (_classid != 0)
                {
                    UpdateClassUnitNames(_classid);
                }
            }
            catch (Exception)
            {
            }
        }

        //查看
        private void btnView_Click(object sender, EventArgs e)
        {
            // Copies the selected class and unit into a TeacherInfoSave. With no unit selected,
            // the parse line throws and the exception is ignored; the unit window opens either
            // way.
            try
            {
                TeacherInfoSave teacherInfo = new TeacherInfoSave();
                teacherInfo.classid = _classid;
                teacherInfo.classname = this.cbBoxClasses.Text;
                teacherInfo.unitclassid = int.Parse(cbBoxUnitName.SelectedValue.ToString());
                teacherInfo.unitname = this.cbBoxUnitName.Text;
            }
            catch (Exception)
            {
            }
            //打开单元信息窗口
            PerUnitInfo pui = new PerUnitInfo();
            pui.Show();
            this.Hide();
        }

        /// <summary>
        /// Hovering swaps the exit image to its highlighted version, and leaving swaps it back.
        /// </summary>
        private void picBoxExit_MouseEnter(object sender, EventArgs e)
        {
            picBoxExit.Image = EvaluateLocal.退出h;
        }

        private void picBoxExit_MouseLeave(object sender, EventArgs e)
        {
            picBoxExit.Image = EvaluateLocal.退出;
        }

        /// <summary>
        /// Leaving restores the normal view image, the same one used when view is enabled.
        /// </summary>
        private void picBoxView_MouseEnter(object sender, EventArgs e)
        {
            picBoxView.Image = EvaluateLocal.chakanbtnimgh;
        }

        private void picBoxView_MouseLeave(object sender, EventArgs e)
        {
            picBoxView.Image = EvaluateLocal.chakanbtnimg;
        }
    }
}
