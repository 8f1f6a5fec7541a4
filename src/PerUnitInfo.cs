/*
 * Shows one unit's results for a class, read from a locally saved XML file. On load it sets a
 * grade banner from grade.dat, then keeps only the rows of the offline UnitInfoes.xml table that
 * match the unit-class id. Those rows go into selectTable, which is bound to the grid, and the
 * form shows their integer average. The teacher, class and unit identifiers come from
 * TeacherInfoSave through GetTeacherInfo, and InitData calls it again with a new instance. The
 * grid's button columns either open a comment panel, whose save sends the text for selectedId
 * through DataLayer, or write viewsingle.dat and start play.exe. Other buttons export a trimmed
 * table to Excel or switch forms, and offline mode disables comment saving and class comparison.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace EvaluateExe
{
    public class PerUnitInfo : Form
    {
        /// <summary>
        /// Stays null here, so Dispose only runs its components branch if something else assigns
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DataGridView dataGridView1;
        private Label label1;
        private TextBox txtAverage;
        private Panel panel1;
        private TextBox txtEvaluate;
        private DataGridViewTextBoxColumn id;
        private DataGridViewTextBoxColumn truename;
        private DataGridViewTextBoxColumn costtime;
        private DataGridViewTextBoxColumn score;

        /// <summary>
        /// Set from the row's id cell when its evaluate button is clicked, and read by
        /// btnSavePingjia_Click, so a save always targets the row that last opened the panel.
        /// </summary>
        private int selectedId = 0;
        private int _teacherId;
        private DataGridViewTextBoxColumn modifydate;
        private DataGridViewButtonColumn evaluateColumn;
        private DataGridViewButtonColumn viewColumn;
        private Label label2;
        private Label lblWhichUnit;
        private PictureBox pictureBox1;
        private Label lblWhichClass;

        //是否从班级查看处过来，从此类其他几个文件使用
        private int _unitclassid = 0;
        private ComboBox cbBoxPubEvaluate;
        private Button btnAddSysPj;
        private CheckBox ckExpand;
        private PictureBox picBoxViewOther;
        private PictureBox picBoxAnalysis;
        private PictureBox picBoxSave;

        /// <summary>
        /// The offline data folder under the program's start directory, joined with
        /// offLineUnitInfoFile to give the file that InitData opens.
        /// </summary>
        private string savePath = Application.StartupPath + @"\xmldata\";
        private string offLineUnitInfoFile = "UnitInfoes.xml";
        private BackgroundWorker backgroundWorker1;
        private PictureBox picBoxExit;
        private Label label4;
        private Label label3;
        private PictureBox picBoxCancel;
        private PictureBox picBoxSavePj;
        private PictureBox picBoxGrade;

        private int average;
        /// <summary>
        /// The whole offline data set; stays null until InitData has loaded it, and the dataset
        /// property returns it as is.
        /// </summary>
        private DataSet ds;
        /// <summary>
        /// Reused: first the unit filter result in InitData, later the single-id lookup in the cell
        /// click handler.
        /// </summary>
        private DataRow[] rows;
        /// <summary>
        /// Schema copy holding only this unit's rows; it is the grid's data source and is also the
        /// table that export and replay read, so grid row indexes must be mapped back to it.
        /// </summary>
        private DataTable selectTable;
        private DataLayer dl;
        /// <summary>
        /// Header texts passed to the Excel export, in the same order as the grid's five data
        /// columns.
        /// </summary>
        private string[] columnsNameList;
        private int _grade;
        private string _unitname;
        /// <summary>
        /// Digits after the first space of the unit name; left as it was when the name carries no
        /// positive number, and written into viewsingle.dat after "#unit:".
        /// </summary>
        private string unitIndexStr;

        /// <summary>
        /// Sets no ids itself; InitData still fills them from a fresh TeacherInfoSave on load.
        /// </summary>
        public PerUnitInfo()
        {
            InitializeComponent();
        }
        public PerUnitInfo(TeacherInfoSave teacherinfo)
        {
            // Runs before InitializeComponent, which is possible because GetTeacherInfo only sets
            // fields and touches no control.
            GetTeacherInfo(teacherinfo);
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the comment panel and its add button start hidden, the text columns
        /// bind by DataPropertyName, and the two button columns are unbound and show fixed text.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this.dataGridView1 = new DataGridView();
            this.id = new DataGridViewTextBoxColumn();
            this.truename = new DataGridViewTextBoxColumn();
            this.costtime = new DataGridViewTextBoxColumn();
            this.score = new DataGridViewTextBoxColumn();
            this.modifydate = new DataGridViewTextBoxColumn();
            this.evaluateColumn = new DataGridViewButtonColumn();
            this.viewColumn = new DataGridViewButtonColumn();
            this.label1 = new Label();
            this.txtAverage = new TextBox();
            this.panel1 = new Panel();
            this.picBoxSavePj = new PictureBox();
            this.picBoxCancel = new PictureBox();
            this.ckExpand = new CheckBox();
            this.btnAddSysPj = new Button();
            this.cbBoxPubEvaluate = new ComboBox();
            this.txtEvaluate = new TextBox();
            this.label4 = new Label();
            this.label3 = new Label();
            this.label2 = new Label();
            this.lblWhichUnit = new Label();
            this.pictureBox1 = new PictureBox();
            this.lblWhichClass = new Label();
            this.picBoxViewOther = new PictureBox();
            this.picBoxAnalysis = new PictureBox();
            this.picBoxSave = new PictureBox();
            this.backgroundWorker1 = new BackgroundWorker();
            this.picBoxExit = new PictureBox();
            this.picBoxGrade = new PictureBox();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.picBoxSavePj)).BeginInit();
            ((ISupportInitialize)(this.picBoxCancel)).BeginInit();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.picBoxViewOther)).BeginInit();
            ((ISupportInitialize)(this.picBoxAnalysis)).BeginInit();
            ((ISupportInitialize)(this.picBoxSave)).BeginInit();
            ((ISupportInitialize)(this.picBoxExit)).BeginInit();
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
            this.dataGridView1.BackgroundColor = SystemColors.ActiveCaptionText;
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
            this.id,
            this.truename,
            this.costtime,
            this.score,
            this.modifydate,
            this.evaluateColumn,
            this.viewColumn});
            this.dataGridView1.Location = new Point(29, 209);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.ScrollBars = ScrollBars.Vertical;
            this.dataGridView1.Size = new Size(739, 274);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.RowsAdded += new DataGridViewRowsAddedEventHandler(this.dataGridView1_RowsAdded);
            this.dataGridView1.CellContentClick += new DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            this.id.HeaderText = "编号";
            this.id.Name = "id";
            this.id.ReadOnly = true;
            this.id.Width = 60;
            // 
            // truename
            // 
            this.truename.DataPropertyName = "truename";
            this.truename.HeaderText = "姓 名";
            this.truename.Name = "truename";
            this.truename.ReadOnly = true;
            // 
            // costtime
            // 
            this.costtime.DataPropertyName = "costtime";
            this.costtime.HeaderText = "做题时间(分)";
            this.costtime.Name = "costtime";
            this.costtime.ReadOnly = true;
            this.costtime.Width = 140;
            // 
            // score
            // 
            this.score.DataPropertyName = "score";
            this.score.HeaderText = "得 分";
            this.score.Name = "score";
            this.score.ReadOnly = true;
            // 
            // modifydate
            // 
            this.modifydate.DataPropertyName = "modifydate";
            this.modifydate.HeaderText = "交卷日期";
            this.modifydate.Name = "modifydate";
            this.modifydate.ReadOnly = true;
            // 
            // evaluateColumn
            // 
            this.evaluateColumn.FlatStyle = FlatStyle.Flat;
            this.evaluateColumn.HeaderText = "";
            this.evaluateColumn.Name = "evaluateColumn";
            this.evaluateColumn.ReadOnly = true;
            this.evaluateColumn.Resizable = DataGridViewTriState.True;
            this.evaluateColumn.Text = "评 价";
            this.evaluateColumn.UseColumnTextForButtonValue = true;
            // 
            // viewColumn
            // 
            this.viewColumn.FillWeight = 60F;
            this.viewColumn.FlatStyle = FlatStyle.Flat;
            this.viewColumn.HeaderText = "";
            this.viewColumn.Name = "viewColumn";
            this.viewColumn.ReadOnly = true;
            this.viewColumn.Text = "查 看";
            this.viewColumn.UseColumnTextForButtonValue = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(59, 495);
            this.label1.Name = "label1";
            this.label1.Size = new Size(53, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "平均分：";
            // 
            // txtAverage
            // 
            this.txtAverage.Location = new Point(117, 489);
            this.txtAverage.Name = "txtAverage";
            this.txtAverage.ReadOnly = true;
            this.txtAverage.Size = new Size(70, 21);
            this.txtAverage.TabIndex = 4;
            // 
            // panel1
            // 
            this.panel1.AllowDrop = true;
            this.panel1.BackgroundImage = global::EvaluateExe.EvaluateLocal.老师添加评价;
            this.panel1.Controls.Add(this.picBoxSavePj);
            this.panel1.Controls.Add(this.picBoxCancel);
            this.panel1.Controls.Add(this.ckExpand);
            this.panel1.Controls.Add(this.btnAddSysPj);
            this.panel1.Controls.Add(this.cbBoxPubEvaluate);
            this.panel1.Controls.Add(this.txtEvaluate);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Location = new Point(217, 182);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(568, 340);
            this.panel1.TabIndex = 5;
            this.panel1.Visible = false;
            // 
            // picBoxSavePj
            // 
            this.picBoxSavePj.BackColor = Color.Transparent;
            this.picBoxSavePj.Cursor = Cursors.Hand;
            this.picBoxSavePj.Image = global::EvaluateExe.EvaluateLocal.Save;
            this.picBoxSavePj.Location = new Point(175, 288);
            this.picBoxSavePj.Name = "picBoxSavePj";
            this.picBoxSavePj.Size = new Size(79, 30);
            this.picBoxSavePj.TabIndex = 9;
            this.picBoxSavePj.TabStop = false;
            this.picBoxSavePj.MouseLeave += new EventHandler(this.picBoxSavePj_MouseLeave);
            this.picBoxSavePj.Click += new EventHandler(this.btnSavePingjia_Click);
            this.picBoxSavePj.MouseEnter += new EventHandler(this.picBoxSavePj_MouseEnter);
            // 
            // picBoxCancel
            // 
            this.picBoxCancel.BackColor = Color.Transparent;
            this.picBoxCancel.Cursor = Cursors.Hand;
            this.picBoxCancel.Image = global::EvaluateExe.EvaluateLocal.CancelTwo;
            this.picBoxCancel.Location = new Point(302, 288);
            this.picBoxCancel.Name = "picBoxCancel";
            this.picBoxCancel.Size = new Size(79, 30);
            this.picBoxCancel.TabIndex = 9;
            this.picBoxCancel.TabStop = false;
            this.picBoxCancel.MouseLeave += new EventHandler(this.picBoxCancel_MouseLeave);
            this.picBoxCancel.Click += new EventHandler(this.btnCancel_Click);
            this.picBoxCancel.MouseEnter += new EventHandler(this.picBoxCancel_MouseEnter);
            // 
            // ckExpand
            // 
            this.ckExpand.AutoSize = true;
            this.ckExpand.BackColor = Color.Transparent;
            this.ckExpand.Cursor = Cursors.Hand;
            this.ckExpand.Location = new Point(489, 6);
            this.ckExpand.Name = "ckExpand";
            this.ckExpand.Size = new Size(78, 16);
            this.ckExpand.TabIndex = 6;
            this.ckExpand.Text = "收起/展开";
            this.ckExpand.UseVisualStyleBackColor = false;
            this.ckExpand.CheckedChanged += new EventHandler(this.ckExpand_CheckedChanged);
            // 
            // btnAddSysPj
            // 
            this.btnAddSysPj.Cursor = Cursors.Hand;
            this.btnAddSysPj.Location = new Point(492, 96);
            this.btnAddSysPj.Name = "btnAddSysPj";
            this.btnAddSysPj.Size = new Size(37, 23);
            this.btnAddSysPj.TabIndex = 5;
            this.btnAddSysPj.Text = "添加";
            this.btnAddSysPj.UseVisualStyleBackColor = true;
            this.btnAddSysPj.Visible = false;
            this.btnAddSysPj.Click += new EventHandler(this.btnAddSysPj_Click);
            // 
            // cbBoxPubEvaluate
            // 
            this.cbBoxPubEvaluate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbBoxPubEvaluate.FormattingEnabled = true;
            this.cbBoxPubEvaluate.Location = new Point(13, 99);
            this.cbBoxPubEvaluate.Name = "cbBoxPubEvaluate";
            this.cbBoxPubEvaluate.Size = new Size(473, 20);
            this.cbBoxPubEvaluate.TabIndex = 4;
            this.cbBoxPubEvaluate.SelectedIndexChanged += new EventHandler(this.cbBoxPubEvaluate_SelectedIndexChanged);
            // 
            // txtEvaluate
            // 
            this.txtEvaluate.Location = new Point(12, 155);
            this.txtEvaluate.Multiline = true;
            this.txtEvaluate.Name = "txtEvaluate";
            this.txtEvaluate.ScrollBars = ScrollBars.Vertical;
            this.txtEvaluate.Size = new Size(541, 123);
            this.txtEvaluate.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.Transparent;
            this.label4.Font = new Font("宋体", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new Point(16, 74);
            this.label4.Name = "label4";
            this.label4.Size = new Size(63, 14);
            this.label4.TabIndex = 0;
            this.label4.Text = "快速评语";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Font = new Font("宋体", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new Point(12, 135);
            this.label3.Name = "label3";
            this.label3.Size = new Size(63, 14);
            this.label3.TabIndex = 0;
            this.label3.Text = "手工评语";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new Font("宋体", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new Point(9, 8);
            this.label2.Name = "label2";
            this.label2.Size = new Size(105, 14);
            this.label2.TabIndex = 0;
            this.label2.Text = "老师或家长评价";
            // 
            // lblWhichUnit
            // 
            this.lblWhichUnit.AutoSize = true;
            this.lblWhichUnit.BackColor = Color.Transparent;
            this.lblWhichUnit.Font = new Font("宋体", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.lblWhichUnit.Location = new Point(57, 186);
            this.lblWhichUnit.Name = "lblWhichUnit";
            this.lblWhichUnit.Size = new Size(55, 14);
            this.lblWhichUnit.TabIndex = 6;
            this.lblWhichUnit.Text = "Unit 1";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.Image = global::EvaluateExe.EvaluateLocal.查看单元成绩_title;
            this.pictureBox1.Location = new Point(327, 105);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(158, 50);
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // lblWhichClass
            // 
            this.lblWhichClass.AutoSize = true;
            this.lblWhichClass.BackColor = Color.Transparent;
            this.lblWhichClass.Font = new Font("宋体", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.lblWhichClass.Location = new Point(26, 162);
            this.lblWhichClass.Name = "lblWhichClass";
            this.lblWhichClass.Size = new Size(257, 14);
            this.lblWhichClass.TabIndex = 6;
            this.lblWhichClass.Text = "示例市实验学校 >一年级 >一（1）班";
            // 
            // picBoxViewOther
            // 
            this.picBoxViewOther.BackColor = Color.Transparent;
            this.picBoxViewOther.Cursor = Cursors.Hand;
            this.picBoxViewOther.Image = global::EvaluateExe.EvaluateLocal.其他班级成绩对比;
            this.picBoxViewOther.Location = new Point(28, 541);
            this.picBoxViewOther.Name = "picBoxViewOther";
            this.picBoxViewOther.Size = new Size(133, 47);
            this.picBoxViewOther.TabIndex = 8;
            this.picBoxViewOther.TabStop = false;
            this.picBoxViewOther.MouseLeave += new EventHandler(this.picBoxViewOther_MouseLeave);
            this.picBoxViewOther.Click += new EventHandler(this.btnViewOther_Click);
            this.picBoxViewOther.MouseEnter += new EventHandler(this.picBoxViewOther_MouseEnter);
            // 
            // picBoxAnalysis
            // 
            this.picBoxAnalysis.BackColor = Color.Transparent;
            this.picBoxAnalysis.Cursor = Cursors.Hand;
            this.picBoxAnalysis.Image = global::EvaluateExe.EvaluateLocal.成绩分析;
            this.picBoxAnalysis.Location = new Point(462, 549);
            this.picBoxAnalysis.Name = "picBoxAnalysis";
            this.picBoxAnalysis.Size = new Size(92, 30);
            this.picBoxAnalysis.TabIndex = 8;
            this.picBoxAnalysis.TabStop = false;
            this.picBoxAnalysis.MouseLeave += new EventHandler(this.picBoxAnalysis_MouseLeave);
            this.picBoxAnalysis.Click += new EventHandler(this.btnAnalysis_Click);
            this.picBoxAnalysis.MouseEnter += new EventHandler(this.picBoxAnalysis_MouseEnter);
            // 
            // picBoxSave
            // 
            this.picBoxSave.BackColor = Color.Transparent;
            this.picBoxSave.Cursor = Cursors.Hand;
            this.picBoxSave.Image = global::EvaluateExe.EvaluateLocal.导出到Excel;
            this.picBoxSave.Location = new Point(567, 549);
            this.picBoxSave.Name = "picBoxSave";
            this.picBoxSave.Size = new Size(92, 30);
            this.picBoxSave.TabIndex = 8;
            this.picBoxSave.TabStop = false;
            this.picBoxSave.MouseLeave += new EventHandler(this.picBoxSave_MouseLeave);
            this.picBoxSave.Click += new EventHandler(this.btnSave_Click);
            this.picBoxSave.MouseEnter += new EventHandler(this.picBoxSave_MouseEnter);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            // 
            // picBoxExit
            // 
            this.picBoxExit.BackColor = Color.Transparent;
            this.picBoxExit.Cursor = Cursors.Hand;
            this.picBoxExit.Image = global::EvaluateExe.EvaluateLocal.退出;
            this.picBoxExit.Location = new Point(673, 549);
            this.picBoxExit.Name = "picBoxExit";
            this.picBoxExit.Size = new Size(92, 30);
            this.picBoxExit.TabIndex = 9;
            this.picBoxExit.TabStop = false;
            this.picBoxExit.MouseLeave += new EventHandler(this.picBoxExit_MouseLeave);
            this.picBoxExit.Click += new EventHandler(this.btnReturn_Click);
            this.picBoxExit.MouseEnter += new EventHandler(this.picBoxExit_MouseEnter);
            // 
            // picBoxGrade
            // 
            this.picBoxGrade.BackColor = Color.Transparent;
            this.picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main01;
            this.picBoxGrade.Location = new Point(645, 68);
            this.picBoxGrade.Name = "picBoxGrade";
            this.picBoxGrade.Size = new Size(153, 35);
            this.picBoxGrade.TabIndex = 17;
            this.picBoxGrade.TabStop = false;
            // 
            // PerUnitInfo
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = global::EvaluateExe.EvaluateLocal.表格背景;
            this.ClientSize = new Size(800, 600);
            this.Controls.Add(this.picBoxGrade);
            this.Controls.Add(this.picBoxExit);
            this.Controls.Add(this.picBoxSave);
            this.Controls.Add(this.picBoxAnalysis);
            this.Controls.Add(this.picBoxViewOther);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblWhichClass);
            this.Controls.Add(this.lblWhichUnit);
            this.Controls.Add(this.txtAverage);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridView1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "PerUnitInfo";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "评价系统-查看单元成绩";
            this.Load += new EventHandler(this.PerUnitInfo_Load);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.picBoxSavePj)).EndInit();
            ((ISupportInitialize)(this.picBoxCancel)).EndInit();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.picBoxViewOther)).EndInit();
            ((ISupportInitialize)(this.picBoxAnalysis)).EndInit();
            ((ISupportInitialize)(this.picBoxSave)).EndInit();
            ((ISupportInitialize)(this.picBoxExit)).EndInit();
            ((ISupportInitialize)(this.picBoxGrade)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Copies the ids and names into fields; unitId and _unitclassid both take unitclassid.
        /// Because InitData calls this a second time, an index parsed on the first call survives a
        /// second name that has none.
        /// </summary>
        public void GetTeacherInfo(TeacherInfoSave teacherinfo)
        {
            try
            {
                englishTeacherId = teacherinfo.teacherid;

                classid = teacherinfo.classid;
                unitId = teacherinfo.unitclassid;
                _grade = teacherinfo.grade;
                _unitname = teacherinfo.unitname;

                _unitclassid = teacherinfo.unitclassid;

                // Splits on single spaces only, so "Unit 1" gives "1". A name with no second word,
                // or a non-numeric one, leaves unitIndexStr unset.
                string[] nameParts = _unitname.Split(' ');
                //如果是考试,就没有考试编号
                int unitIndex;
                if (nameParts.Length > 1 && int.TryParse(nameParts[1], out unitIndex) && unitIndex > 0)
                {
                    unitIndexStr = nameParts[1];
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The banner is set first so it still shows if reading the data fails and InitData reports
        /// an error.
        /// </summary>
        private void PerUnitInfo_Load(object sender, System.EventArgs e)
        {
            ReadGradeNumber();
            InitData();
        }

        private void ReadGradeNumber()
        {
            int num = 1;
            FileIO io = new FileIO();
            // Takes the line marked "#grade" and keeps the part after ":", which must parse as an
            // int; otherwise int.Parse throws out of the Load handler.
            string gradenum = io.ReadFileByLineSymbol(Application.StartupPath + @"\grade.dat", "#grade");
            gradenum = io.SubStringWithSymbol(gradenum, ":");

            num = int.Parse(gradenum);
            io = null;

            // Grades 1 to 12 each pick their own banner; any other number falls back to the
            // grade-1 image.
            switch (num)
            {
                case 1:
                    picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main01;
                    break;
                case 2:
                    picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main02;
                    break;
                case 3:
                    picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main03;
                    break;
                case 4:
                    picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main04;
                    break;
                case 5:
                    picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main05;
                    break;
                case 6:
                    picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main06;
                    break;
                case 7:
                    picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main07;
                    break;
                case 8:
                    picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main08;
                    break;
                case 9:
                    picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main09;
                    break;
                case 10:
                    picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main10;
                    break;
                case 11:
                    picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main11;
                    break;
                case 12:
                    picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main12;
                    break;
                default:
                    picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main01;
                    break;
            }
        }

        //查询出某一单元的成绩
        private void InitData()
        {
            TeacherInfoSave ts = new TeacherInfoSave();

            string[] defaultWordsArray = {"...请选择评语...", "做得很好", "还有待努力", "基础知识要加强" };
            // The first entry is a placeholder; cbBoxPubEvaluate_SelectedIndexChanged ignores it,
            // so binding the list does not fill the comment box.
            cbBoxPubEvaluate.DataSource = defaultWordsArray;
            columnsNameList = new string[] {"编号","姓 名","做题时间(分)","得 分","交卷日期" };

            // Offline, both the class comparison and the comment save are disabled and shown with
            // their greyed images.
            if (!Program.isOnline)//如果是离线统计的
            {
                picBoxViewOther.Image = global::EvaluateExe.EvaluateLocal.其他班级成绩对比h1;
                picBoxViewOther.Enabled = false;

                picBoxSavePj.Enabled = false;
                picBoxSavePj.Image = global::EvaluateExe.EvaluateLocal.saveh1;
            }

            try
            {
                // Loads the ids and names again from a fresh TeacherInfoSave, so _unitclassid used
                // in the filter below comes from ts, not from the constructor argument.
                GetTeacherInfo(ts);
                lblWhichClass.Text = ts.classname;
                lblWhichUnit.Text = ts.unitname;

                dl = new DataLayer();
                //用来读取离线数据
                ds = dl.Open(savePath + offLineUnitInfoFile);

                // Builds a filter such as "unitclassid=5"; an empty match just leads to the
                // zero-row branch below.
                rows = ds.Tables[0].Select(@"unitclassid="+_unitclassid.ToString());

                // Clone copies only the schema, so ImportRow below is what brings in the values.
                selectTable = ds.Tables[0].Clone();

                selectTable.Clear();

                //通过循环将行添加到新建的DateTable中  
                foreach (DataRow row in rows)
                {
                    selectTable.ImportRow(row);
                }


                //如果datarows的数量为零，也不要紧，编辑区就是空白的了

                if (selectTable.Rows.Count == 0)
                {
                    picBoxAnalysis.Image = global::EvaluateExe.EvaluateLocal.成绩分析h1;
                    picBoxAnalysis.Enabled = false;

                    picBoxSave.Image = global::EvaluateExe.EvaluateLocal.导出到Excelh1;
                    picBoxSave.Enabled = false;

                    MessageBox.Show(this, "本单元尚未有任何记录", EvaluateLocal.productName);
                    return;
                }
                else
                {
                    // With automatic columns off, only the designer's columns appear, each filled
                    // from the field named in its DataPropertyName.
                    dataGridView1.AutoGenerateColumns = false;
                    dataGridView1.DataSource = selectTable;
                    //计算平均分
                    average = CalculateAverage();
                    txtAverage.Text = average.ToString()+" 分";
                    panel1.Visible = false;


                }
            }
            catch (Exception)
            {
                MessageBox.Show(this, "读取数据时出错", EvaluateLocal.productName);
            }
        }

        //计算平均分
        private int CalculateAverage()
        {
            int datarowsCount = dataGridView1.RowCount;
            if (datarowsCount == 0) return 0;
            try
            {
                int averageTemp = 0;
                for (int i = 0; i < datarowsCount; i++)
                {
                    // Reordering columns by the user changes only the display order, not the
                    // score column's index.
                    averageTemp += int.Parse(dataGridView1.Rows[i].Cells[score.Index].Value.ToString());
                }
                datarowsCount = averageTemp / datarowsCount;
            }
            catch
            {
                
            }
            return datarowsCount;
        }


        /// <summary>
        /// Opens the record list, then hides and disposes this form, unlike the analysis and
        /// comparison buttons, which only hide it.
        /// </summary>
        private void btnReturn_Click(object sender, System.EventArgs e)
        {
            ViewStudentRecord view = new ViewStudentRecord();
            view.Show();
            this.Hide();
            this.Dispose();
        }

        private void dataGridView1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {

        }

        /// <summary>
        /// Only clicks in button columns act; any exception inside, such as a non-numeric id, is
        /// turned into a message box.
        /// </summary>
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (this.dataGridView1.Columns[e.ColumnIndex] is System.Windows.Forms.DataGridViewButtonColumn)
                {
                    #region 查看批改与评价
                    if (e.ColumnIndex == evaluateColumn.Index)
                    { 
                        //第一个二级panel处理查看批改
                        selectedId = int.Parse(dataGridView1.Rows[e.RowIndex].Cells["id"].Value.ToString());

                        rows = selectTable.Select("id=" + selectedId.ToString());
                        txtEvaluate.Text = "";
                        // When exactly one row has this id, its saved comment is loaded into the
                        // box; otherwise the panel opens with the box blank.
                        if (rows.Length == 1)
                        {
                            if (rows[0]["evaluate"].ToString() == string.Empty) 
                            { 
                                //如果没有评价的话
                            }
                            else
                            {
                                //如果有评价的话
                                txtEvaluate.Text = rows[0]["evaluate"].ToString();
                            }

                           
                        }
                        //吧对应的编号记录下来，以便保存
                        panel1.Visible = true;
                        panel1.Height = 340; 
                    }
                    #endregion
                    else if (e.ColumnIndex == viewColumn.Index)
                    {
                        // viewsingle.dat must be written before play.exe starts. A false result
                        // means there is nothing to replay.
                        // The grid may be sorted: the row is found in selectTable through the row it shows.
                        bool ok = WriteInfoIntoFile(selectTable.Rows.IndexOf(((DataRowView)dataGridView1.Rows[e.RowIndex].DataBoundItem).Row));
                        if(!ok)return;
                        //结束已经在运行的play进程
                        System.Diagnostics.Process[] allProcess = System.Diagnostics.Process.GetProcesses();
                        foreach (System.Diagnostics.Process process in allProcess)
                        {
                            if (process.ProcessName == "play")
                            {
                                process.Kill();
                            }
                        }
                        System.Diagnostics.Process p = new System.Diagnostics.Process();
                        p.StartInfo.FileName = Application.StartupPath + "\\play.exe";
                        p.StartInfo.Arguments = "args";
                        p.Start();
                    }
                }
             
            }
            catch (System.Exception)
            {
                MessageBox.Show(this, "读取数据时出错", EvaluateLocal.productName);
            }
        }

        #region RemovePartColumns
        /// <summary>
        /// Returns a copy of selectTable without the twelve internal columns listed below, for
        /// export. Remove throws on a missing name; the catch then ends the loop, so columns later
        /// in the list stay in the copy.
        /// </summary>
        public DataTable RemovePartColumns()
        {
            DataTable newDataTable = selectTable.Clone();
            foreach (DataRow row in selectTable.Rows)
            {
                //通过循环将行添加到新建的DateTable中  
                newDataTable.ImportRow(row);
            }

            //通过循环删除不需要导出的列  
            string[] deColumnNames = {"classname",
                "unitname", "grade", "studentid","unitclassid",
                "addtime", "total", "filepath","downloads",
                "modifytimes","classid","evaluate"
                                     };
            try
            {
                for (int i = 0; i < deColumnNames.Length; i++)
                {
                    newDataTable.Columns.Remove(deColumnNames[i]);
                }
            }
            catch (System.Exception)
            {
                
                
            }

            //返回新的DataTable  
            return newDataTable;
        }
        #endregion

        /// <summary>
        /// The sheet title joins the class label, two spaces, the unit label and a fixed suffix,
        /// for example "…一（1）班  Unit 1的成绩统计".
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            ExcelExport excel = new ExcelExport();
            try
            {
                DataTable newTab = RemovePartColumns();
                string title = (this.lblWhichClass.Text+"  "+this.lblWhichUnit.Text+"的成绩统计");
                //这里会自动生成一个excel文件，然后打开
                excel.ExptExcel(newTab, title,columnsNameList);
            }
            catch (System.Exception)
            {
                MessageBox.Show(this, "保存到Excel时出错了", EvaluateLocal.productName);
            }
        }

        #region 评价取消
        /// <summary>
        /// 评价取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Clears the text first so the next row's panel does not show it.
            txtEvaluate.Text = "";
            panel1.Visible = false;
        }
        #endregion

        #region 评价——保存评价
        /// <summary>
        /// 评价——保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSavePingjia_Click(object sender, System.EventArgs e)
        {
            //如果评语为空的话
            if(this.txtEvaluate.Text.Trim() == string.Empty)
            {
                MessageBox.Show(this, "请填写评语再保存", EvaluateLocal.productName);
                return;
            }
            DataLayer dl = new DataLayer();


            try
            {
                // Keys the comment by selectedId and passes the program-wide ticket; the panel
                // closes only when the write did not throw.
                dl.TeacherWriteEvaluateWord(this.selectedId, this.txtEvaluate.Text,Program.ticketProtected);
                MessageBox.Show(this, "已经保存", EvaluateLocal.productName);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            
            txtEvaluate.Text = "";
            panel1.Visible = false;
        }
        #endregion

        #region 分析成绩
        /// <summary>
        /// 分析成绩
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAnalysis_Click(object sender, System.EventArgs e)
        {
            // Only hides this form, so it stays alive behind the analysis form.
            PerSubjectDetail psd = new PerSubjectDetail();
            psd.Show();
            this.Hide();
        }
        #endregion

        #region 查看其他班统计
        /// <summary>
        /// 查看其他班统计
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnViewOther_Click(object sender, System.EventArgs e)
        {
            // Offline the picture box is already disabled; this return also stops the call if it
            // is reached another way.
            if (!Program.isOnline) return;
            OtherClassCount ocCount = new OtherClassCount();
            ocCount.Show();
            this.Hide();
        }
        #endregion

        #region 写完整路径到文件
        /// <summary>
        /// 写完整路径到文件
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private bool WriteInfoIntoFile(int num)
        {
            // Builds the replay pointer for row num of selectTable. For filepath "d:\x\abc.zip"
            // and studentid 12, fileNameTemp is "abc", found after the last backslash with the
            // last four characters cut, so the folder is "userdata\12\abc\". The text
            // "#unit:1\r\n#filepath:userdata\12\abc\" is then written in GB2312.
            bool isSuccess = true;
            string filePath = selectTable.Rows[num]["filepath"].ToString();
            // Paths shorter than four characters cannot hold the four characters that are cut off,
            // so they mean nothing to replay.
            if (filePath == string.Empty || filePath.Length < 4) return false;
            int studentId = int.Parse(selectTable.Rows[num]["studentid"].ToString());
            int indexStart = filePath.LastIndexOf(@"\") + 1;

            string fileNameTemp = filePath.Substring(indexStart, filePath.Length - indexStart - 4);

            //studentid 用学生ID作为唯一标识
            string recordFile = @"userdata\" + studentId.ToString() + @"\" + fileNameTemp + @"\record.txt";
            string fileFolderTemp = @"userdata\" + studentId.ToString() + @"\" + fileNameTemp + @"\";
            string outPut = "#unit:" + unitIndexStr + "\r\n";
            outPut += "#filepath:";
              

            try
            {
            //判断是否存在这个zip，如果存在，把它解压缩到同一目录下
            if(System.IO.File.Exists(Application.StartupPath + "\\" + fileFolderTemp+ fileNameTemp+".zip"))
            {
            //解压文件
            Zip zip = new Zip();
            zip.UnZip(Application.StartupPath + "\\" + fileFolderTemp + fileNameTemp + ".zip"
                ,Application.StartupPath + "\\" + fileFolderTemp);
            }

            // Success depends only on record.txt existing after the optional unpack; the pointer
            // file is written only then.
            if (System.IO.File.Exists(Application.StartupPath + "\\" + recordFile))
            {
                outPut += fileFolderTemp;
            }
            else
            {
                MessageBox.Show(this, "文件损坏，请重新下载", EvaluateLocal.productName);
                return false;
            }



                string viewFilePath = Application.StartupPath + @"\viewsingle.dat";
                byte[] b = System.Text.Encoding.GetEncoding("gb2312").GetBytes(outPut);
                FileIO fileIo = new FileIO();
                fileIo.WriteFile(viewFilePath, b);
            }
            catch (Exception ex)
            {
                
                throw ex;
            }
            return isSuccess;
        }
        #endregion
        /// <summary>
        /// Copies the selected quick comment into the box, replacing what was typed; the button
        /// starts hidden.
        /// </summary>
        private void btnAddSysPj_Click(object sender, System.EventArgs e)
        {
            this.txtEvaluate.Text = this.cbBoxPubEvaluate.Text;
        }

        public DataSet dataset
        {
            get { return ds; }
        }
        public int englishTeacherId
        {
            get { return _teacherId; }
            set { _teacherId = value; }
        }

        private int _classid;
        public int classid
        {
            get { return _classid; }
            set { _classid = value; }
        }

        private int _unitId;
        public int unitId
        {
            get { return _unitId; }
            set { _unitId = value; }
        }

        /// <summary>
        /// Toggles between the collapsed strip of 27 pixels and the full 340; any height above 200
        /// counts as open.
        /// </summary>
        private void ckExpand_CheckedChanged(object sender, EventArgs e)
        {
            if (panel1.Height > 200)
            {
                panel1.Height = 27;
            }
            else
            {
                panel1.Height = 340;
            }
        }

        /// <summary>
        /// Each hover pair swaps in the "h" image on enter and restores the normal image on leave.
        /// </summary>
        private void picBoxViewOther_MouseEnter(object sender, EventArgs e)
        {
            picBoxViewOther.Image = global::EvaluateExe.EvaluateLocal.其他班级成绩对比h;
        }

        private void picBoxViewOther_MouseLeave(object sender, EventArgs e)
        {
            picBoxViewOther.Image = global::EvaluateExe.EvaluateLocal.其他班级成绩对比;
        }

        private void picBoxAnalysis_MouseEnter(object sender, EventArgs e)
        {
            picBoxAnalysis.Image = global::EvaluateExe.EvaluateLocal.成绩分析h;
        }

        private void picBoxAnalysis_MouseLeave(object sender, EventArgs e)
        {
            picBoxAnalysis.Image = global::EvaluateExe.EvaluateLocal.成绩分析;
        }

        private void picBoxExit_MouseEnter(object sender, EventArgs e)
        {
            picBoxExit.Image = global::EvaluateExe.EvaluateLocal.退出h;
        }

        private void picBoxExit_MouseLeave(object sender, EventArgs e)
        {
            picBoxExit.Image = global::EvaluateExe.EvaluateLocal.退出;
        }

        private void picBoxSave_MouseEnter(object sender, EventArgs e)
        {
            picBoxSave.Image = global::EvaluateExe.EvaluateLocal.导出到Excelh;
        }

        private void picBoxSave_MouseLeave(object sender, EventArgs e)
        {
            picBoxSave.Image = global::EvaluateExe.EvaluateLocal.导出到Excel;
        }

        /// <summary>
        /// Runs a full reload through InitData when the worker is started.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            InitData();
        }

        private void cbBoxPubEvaluate_SelectedIndexChanged(object sender, EventArgs e)
        { 
            // Any real choice overwrites the comment box at once; picking the placeholder leaves
            // it unchanged.
            if(cbBoxPubEvaluate.Text!="...请选择评语...")
            txtEvaluate.Text = cbBoxPubEvaluate.Text;
        }

        /// <summary>
        /// Same hover swap as the other picture buttons, for the panel's cancel image.
        /// </summary>
        private void picBoxCancel_MouseEnter(object sender, EventArgs e)
        {
            picBoxCancel.Image = global::EvaluateExe.EvaluateLocal.CancelTwoh;
        }

        private void picBoxCancel_MouseLeave(object sender, EventArgs e)
        {
            picBoxCancel.Image = global::EvaluateExe.EvaluateLocal.CancelTwo;
        }

        /// <summary>
        /// Hover swap for the panel's save image; in offline mode the box is disabled, so these
        /// mouse events do not fire.
        /// </summary>
        private void picBoxSavePj_MouseEnter(object sender, EventArgs e)
        {
            picBoxSavePj.Image = global::EvaluateExe.EvaluateLocal.Saveh;
        }

        private void picBoxSavePj_MouseLeave(object sender, EventArgs e)
        {
            picBoxSavePj.Image = global::EvaluateExe.EvaluateLocal.Save;
        }

    }
}
