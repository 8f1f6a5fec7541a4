/*
 * Shows the average unit score of each class in one school, for the teacher's grade and unit,
 * where the school is picked from the schools in the teacher's area. On load it reads the saved
 * teacher details, binds the school list from a web service, sets the grade image and builds the
 * table for the teacher's own school. Picking another school in the combo box builds the table
 * again. GetOurClassList replaces dtable each time; the grid shows it and the export button writes
 * that last table to Excel. The isActive flag keeps the combo box's change event from loading data
 * while the list is still being bound.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace EvaluateExe
{
    /// <summary>
    /// 其它班级成绩统计
    /// </summary>
    public class OtherClassCount : Form
    {
        /// <summary>
        /// Holds the truncated integer average of the class most recently processed in
        /// GetOurClassList.
        /// </summary>
        private int average;
        /// <summary>
        /// First holds the school list for the combo box; GetOurClassList later overwrites it with
        /// the class list that comes back from the unit service.
        /// </summary>
        private DataSet ds;//学校数据集
        private DataSet unitDs;//单元数据集
        private DataTable dtable;
        private DataRow drow;

        //教师信息
        private TeacherInfoSave teacherInfo;
        private int classId;
        private int gradeNum;
        private int schoolId;
        private int selectSchoolId;
        private string selectSchoolName;
        /// <summary>
        /// Set for each class row inside the loop in GetOurClassList, so it only holds the last
        /// class read.
        /// </summary>
        private int selectClassId;
        private string selectClassName;
        private int areaId;

        /// <summary>
        /// Looked up again for every class row, although the unit name and grade it depends on stay
        /// the same.
        /// </summary>
        private int unitNameId;
        private int unitClassId;
        /// <summary>
        /// Serialized result from the unit service, which DataLayer.RetrieveDataSet turns into ds.
        /// </summary>
        private byte[] binaryByte;
        private string unitName;
        private EvaluateExe.EvaluateDataSvr.EvaluateDataService dataWebSvr;
        private EvaluateExe.UnitInfoSvr.UnitInfo unitInfoWebSvr;
        bool isActive = false;//是否已经开始初始化

        DataLayer dl;

        private DataGridView dataGridView1;
        private Label lblmessage;
        private PictureBox pictureBox1;
        private ComboBox cbBoxSchoolList;
        private DataGridViewTextBoxColumn schoolnameColumn;
        private DataGridViewTextBoxColumn classnameColumn;
        private DataGridViewTextBoxColumn unitnameColumn;
        private DataGridViewTextBoxColumn averageColumn;
        private Label label1;
        private PictureBox picBoxExit;
        private PictureBox picBoxSave;
        private PictureBox picBoxGrade;
        private IContainer components = null;

        public OtherClassCount()
        {
            InitializeComponent();
        }
        //窗体加载  显示选择的年级班级的单元
        private void OtherClassCount_Load(object sender, EventArgs e)
        {
            // When offline, the form goes straight back to PerUnitInfo through the same handler as
            // the return button.
            if (!Program.isOnline)
            {
                btnReturn_Click(sender, e);
            }
            else
            {
                isActive = false;
                teacherInfo = new TeacherInfoSave();
                classId = teacherInfo.classid;
                gradeNum = teacherInfo.grade;
                schoolId = teacherInfo.schoolid;
                unitName = teacherInfo.unitname;//单元名称
                try
                {
                    dataWebSvr = new EvaluateExe.EvaluateDataSvr.EvaluateDataService();
                    areaId = dataWebSvr.GetAreaIdBySchoolId(schoolId);//区域Id

                    #region 获取学校列表并设置当前界面的学校
                    ds = dataWebSvr.SearchSchoolInfo(areaId);
                    cbBoxSchoolList.DisplayMember = "name";
                    cbBoxSchoolList.ValueMember = "id";
                    cbBoxSchoolList.DataSource = ds.Tables[0];
                    // The cast on the next line needs schoolId to be one of the list's id values,
                    // because otherwise SelectedValue is not an int.
                    cbBoxSchoolList.SelectedValue = schoolId;
                    selectSchoolId = (int)cbBoxSchoolList.SelectedValue;//选择当前班级所属的学校
                    selectSchoolName = cbBoxSchoolList.Text;
                    // Set only after binding and selection, so the SelectedIndexChanged events
                    // raised by binding are ignored and the table is built just once, below.
                    isActive = true;
                    ReadGradeNumber();
                    if (selectSchoolId != 0)
                    {
                        GetOurClassList(selectSchoolId);
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    // Any service failure ends the Load handler with the exception.
                    throw ex;
                }
            }
        }
        /// <summary>
        /// 读出Grade数字
        /// </summary>
        private void ReadGradeNumber()
        {
            int gradeVolume = 1;//年级上下册标识
            FileIO fil = new FileIO();
            // Takes the line marked "#grade" from grade.dat in the startup folder, and the text
            // after ":" is parsed. Text that is not a number makes int.Parse throw.
            string unityear = fil.ReadFileByLineSymbol(Application.StartupPath + @"\grade.dat", "#grade");
            unityear = fil.SubStringWithSymbol(unityear, ":");
            gradeVolume = int.Parse(unityear);
            fil = null;
            // Values 1 to 12 each pick their own image, and any other value falls back to main01.
            switch (gradeVolume)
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

        //获取学校所有班级的成绩
        private void GetOurClassList(int tmpSchoolid)
        {
            // A new table is built on every call, so an export always uses the school shown last.
            dtable = new DataTable("resultTable");
            DataColumn[] dcs;
            DataColumn dc1 = new DataColumn("schoolname", Type.GetType("System.String"));
            DataColumn dc2 = new DataColumn("classname", Type.GetType("System.String"));
            DataColumn dc3 = new DataColumn("unitname", Type.GetType("System.String"));
            // Average is stored as text, like the other three columns.
            DataColumn dc4 = new DataColumn("average", Type.GetType("System.String"));
            dcs = new DataColumn[4] { dc1, dc2, dc3, dc4 };

            dtable.Columns.AddRange(dcs);

            int sum = 0;
            dl = new DataLayer();
            unitInfoWebSvr = new EvaluateExe.UnitInfoSvr.UnitInfo();
            dataWebSvr = new EvaluateExe.EvaluateDataSvr.EvaluateDataService();
            try
            {
                // Rounds gradeNum / 2 upward: 3 becomes 4 and then 2, while 4 stays 4 and also
                // gives 2, so grades 3 and 4 request the same list.
                int newgradeNum = gradeNum;
                if (gradeNum % 2 == 1)
                    newgradeNum++;
                newgradeNum = newgradeNum / 2;
                binaryByte = unitInfoWebSvr.GetClassListBySchoolidAndGradeNum(tmpSchoolid, newgradeNum);//获取学校某年级成绩列表
                ds = dl.RetrieveDataSet(binaryByte);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // An empty class list clears the grid, shows the greyed export image, disables export
            // and tells the user.
            if (ds.Tables[0].Rows.Count == 0)
            {
                dataGridView1.DataSource = null;
                picBoxSave.Image = EvaluateLocal.导出到Excelh1;
                picBoxSave.Enabled = false;
                MessageBox.Show(this, "没有数据可以查看", EvaluateLocal.productName);
            }
            else
            {
                picBoxSave.Image = EvaluateLocal.导出到Excel;
                picBoxSave.Enabled = true;
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    try
                    {
                        selectClassId = int.Parse(ds.Tables[0].Rows[i]["classid"].ToString());
                        selectClassName = ds.Tables[0].Rows[i]["classname"].ToString();
                        // The unit id, then the unit-class id for this class, are needed before
                        // that class's score rows can be fetched.
                        unitNameId = dataWebSvr.GetUnitNameIdByName(unitName, gradeNum);//根据单元名称和年级 获取UnitNameId
                        unitClassId = dataWebSvr.GetUnitClassIdByNameidClassid(selectClassId, unitNameId);//获取单元和班级的Id
                        unitDs = dataWebSvr.SearchUnitInfo(gradeNum, -1, unitClassId, selectClassId);//获取学校班级某单元成绩
                        // Classes with no result or no score rows are skipped. They do not appear
                        // in the table, and the division below never sees zero rows.
                        if (unitDs == null)
                        {
                            continue;
                        }
                        if (unitDs.Tables[0].Rows.Count == 0)
                        {
                            continue;
                        }
                        drow = dtable.NewRow();
                        sum = 0;
                        for (int j = 0; j < unitDs.Tables[0].Rows.Count; j++)
                        {
                            sum += int.Parse(unitDs.Tables[0].Rows[j]["score"].ToString());
                        }
                        // Integer division truncates. For scores 80 and 85 the sum is 165, and 165
                        // / 2 gives 82.
                        average = sum / unitDs.Tables[0].Rows.Count;
                        // The school name comes from the combo box text, not from the class row.
                        drow["schoolname"] = selectSchoolName;
                        drow["classname"] = selectClassName;
                        drow["unitname"] = unitName;
                        drow["average"] = average.ToString();
                        dtable.Rows.Add(drow);
                    }
                    catch (NullReferenceException ex)
                    {
                        throw ex;
                    }
                }
                // With auto-generation off, only the designer columns show. They bind by
                // DataPropertyName to the dtable column names above.
                dataGridView1.AutoGenerateColumns = false;
                dataGridView1.DataSource = dtable;
                // If every class was skipped, the grid is empty and export is disabled even though
                // classes existed.
                if (dataGridView1.Rows.Count == 0)
                {
                    picBoxSave.Image = EvaluateLocal.导出到Excelh1;
                    picBoxSave.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Handles the return picture's click and the offline case on load. It shows PerUnitInfo,
        /// then hides and disposes this form.
        /// </summary>
        private void btnReturn_Click(object sender, EventArgs e)
        {
            PerUnitInfo p = new PerUnitInfo();
            p.Show();
            this.Hide();
            this.Dispose();
        }
        //导出到excel
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Headers follow the dtable column order: school, class, unit, average.
            string[] columnsName = new string[] { "学校", "班级", "单元", "平均分" };
            ExcelExport ee = new ExcelExport();
            try
            {
                string title = gradeNum.ToString() + "年级的其它班级成绩";
                // Any exception from the export is shown as a message instead of being thrown.
                ee.ExptExcel(dtable, title, columnsName);
            }
            catch (Exception)
            {
                MessageBox.Show(this, "保存到Excel时出错了", EvaluateLocal.productName);
            }
        }
        //选择学校
        private void cbBoxSchoolList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores the change events raised while Load binds the school list.
            if (isActive)
            {
                try
                {
                    // Service exceptions thrown again by GetOurClassList land in the catch below,
                    // unlike on load, and so does a non-int SelectedValue.
                    selectSchoolId = (int)cbBoxSchoolList.SelectedValue;//选择Combo所属的学校
                    selectSchoolName = cbBoxSchoolList.Text;
                    if (selectSchoolId != 0)
                    {
                        GetOurClassList(selectSchoolId);
                    }
                }
                catch (Exception)
                {
                    //不留下上一个学校的成绩
                    dataGridView1.DataSource = null;
                    picBoxSave.Image = EvaluateLocal.导出到Excelh1;
                    picBoxSave.Enabled = false;
                }
            }
        }
        /// <summary>
        /// The hover handlers swap between the normal and highlighted images of the two picture
        /// buttons.
        /// </summary>
        private void picBoxExit_MouseEnter(object sender, EventArgs e)
        {
            picBoxExit.Image = EvaluateLocal.返回h;
        }

        private void picBoxExit_MouseLeave(object sender, EventArgs e)
        {
            picBoxExit.Image = EvaluateLocal.返回;
        }

        private void picBoxSave_MouseEnter(object sender, EventArgs e)
        {
            picBoxSave.Image = EvaluateLocal.导出到Excelh;
        }

        private void picBoxSave_MouseLeave(object sender, EventArgs e)
        {
            picBoxSave.Image = EvaluateLocal.导出到Excel;
        }

        /// <summary>
        /// Disposes the designer component container before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the controls and wires the form's Load, the combo box change, and the
        /// click and hover events of both picture buttons. The grid is read-only and does not let
        /// the user add or delete rows.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this.dataGridView1 = new DataGridView();
            this.schoolnameColumn = new DataGridViewTextBoxColumn();
            this.classnameColumn = new DataGridViewTextBoxColumn();
            this.unitnameColumn = new DataGridViewTextBoxColumn();
            this.averageColumn = new DataGridViewTextBoxColumn();
            this.lblmessage = new Label();
            this.pictureBox1 = new PictureBox();
            this.cbBoxSchoolList = new ComboBox();
            this.label1 = new Label();
            this.picBoxExit = new PictureBox();
            this.picBoxSave = new PictureBox();
            this.picBoxGrade = new PictureBox();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.picBoxExit)).BeginInit();
            ((ISupportInitialize)(this.picBoxSave)).BeginInit();
            ((ISupportInitialize)(this.picBoxGrade)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = Color.AliceBlue;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.BackgroundColor = SystemColors.ButtonHighlight;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.FromArgb(180, 204, 240);
            dataGridViewCellStyle2.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.schoolnameColumn,
            this.classnameColumn,
            this.unitnameColumn,
            this.averageColumn});
            this.dataGridView1.Location = new Point(118, 225);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new Size(564, 283);
            this.dataGridView1.TabIndex = 0;
            // 
            // schoolnameColumn
            // 
            this.schoolnameColumn.DataPropertyName = "schoolname";
            this.schoolnameColumn.HeaderText = "学 校";
            this.schoolnameColumn.Name = "schoolnameColumn";
            this.schoolnameColumn.ReadOnly = true;
            this.schoolnameColumn.Width = 150;
            // 
            // classnameColumn
            // 
            this.classnameColumn.DataPropertyName = "classname";
            this.classnameColumn.HeaderText = "班 级";
            this.classnameColumn.Name = "classnameColumn";
            this.classnameColumn.ReadOnly = true;
            // 
            // unitnameColumn
            // 
            this.unitnameColumn.DataPropertyName = "unitname";
            this.unitnameColumn.HeaderText = "单 元";
            this.unitnameColumn.Name = "unitnameColumn";
            this.unitnameColumn.ReadOnly = true;
            this.unitnameColumn.Width = 170;
            // 
            // averageColumn
            // 
            this.averageColumn.DataPropertyName = "average";
            this.averageColumn.HeaderText = "平均分";
            this.averageColumn.Name = "averageColumn";
            this.averageColumn.ReadOnly = true;
            // 
            // lblmessage
            // 
            this.lblmessage.AutoSize = true;
            this.lblmessage.BackColor = Color.Transparent;
            this.lblmessage.Font = new Font("宋体", 11F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.lblmessage.Location = new Point(115, 180);
            this.lblmessage.Name = "lblmessage";
            this.lblmessage.Size = new Size(119, 15);
            this.lblmessage.TabIndex = 6;
            this.lblmessage.Text = "请选择一个学校";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.Image = EvaluateLocal.其他班级成绩_title;
            this.pictureBox1.Location = new Point(326, 115);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(168, 50);
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // cbBoxSchoolList
            // 
            this.cbBoxSchoolList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbBoxSchoolList.FormattingEnabled = true;
            this.cbBoxSchoolList.Location = new Point(119, 199);
            this.cbBoxSchoolList.Name = "cbBoxSchoolList";
            this.cbBoxSchoolList.Size = new Size(321, 20);
            this.cbBoxSchoolList.TabIndex = 8;
            this.cbBoxSchoolList.SelectedIndexChanged += new EventHandler(this.cbBoxSchoolList_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(116, 514);
            this.label1.Name = "label1";
            this.label1.Size = new Size(209, 12);
            this.label1.TabIndex = 9;
            this.label1.Text = "注：这里查看的是同年级的班级的成绩";
            // 
            // picBoxExit
            // 
            this.picBoxExit.BackColor = Color.Transparent;
            this.picBoxExit.Cursor = Cursors.Hand;
            this.picBoxExit.Image = EvaluateLocal.返回;
            this.picBoxExit.Location = new Point(673, 549);
            this.picBoxExit.Name = "picBoxExit";
            this.picBoxExit.Size = new Size(92, 30);
            this.picBoxExit.TabIndex = 11;
            this.picBoxExit.TabStop = false;
            this.picBoxExit.MouseLeave += new EventHandler(this.picBoxExit_MouseLeave);
            this.picBoxExit.Click += new EventHandler(this.btnReturn_Click);
            this.picBoxExit.MouseEnter += new EventHandler(this.picBoxExit_MouseEnter);
            // 
            // picBoxSave
            // 
            this.picBoxSave.BackColor = Color.Transparent;
            this.picBoxSave.Cursor = Cursors.Hand;
            this.picBoxSave.Image = EvaluateLocal.导出到Excel;
            this.picBoxSave.Location = new Point(560, 549);
            this.picBoxSave.Name = "picBoxSave";
            this.picBoxSave.Size = new Size(92, 30);
            this.picBoxSave.TabIndex = 12;
            this.picBoxSave.TabStop = false;
            this.picBoxSave.MouseLeave += new EventHandler(this.picBoxSave_MouseLeave);
            this.picBoxSave.Click += new EventHandler(this.btnSave_Click);
            this.picBoxSave.MouseEnter += new EventHandler(this.picBoxSave_MouseEnter);
            // 
            // picBoxGrade
            // 
            this.picBoxGrade.BackColor = Color.Transparent;
            this.picBoxGrade.Image = EvaluateLocal.main01;
            this.picBoxGrade.Location = new Point(645, 68);
            this.picBoxGrade.Name = "picBoxGrade";
            this.picBoxGrade.Size = new Size(153, 35);
            this.picBoxGrade.TabIndex = 19;
            this.picBoxGrade.TabStop = false;
            // 
            // OtherClassCount
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = EvaluateLocal.表格背景;
            this.ClientSize = new Size(800, 600);
            this.Controls.Add(this.picBoxGrade);
            this.Controls.Add(this.picBoxSave);
            this.Controls.Add(this.picBoxExit);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbBoxSchoolList);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblmessage);
            this.Controls.Add(this.dataGridView1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "OtherClassCount";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "评价系统-其它班级成绩";
            this.Load += new EventHandler(this.OtherClassCount_Load);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.picBoxExit)).EndInit();
            ((ISupportInitialize)(this.picBoxSave)).EndInit();
            ((ISupportInitialize)(this.picBoxGrade)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
