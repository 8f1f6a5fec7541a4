/*
 * A borderless form that loads per-question score records from an XML file under the startup
 * folder and keeps those matching the class and unit ids from TeacherInfoSave. It merges adjacent
 * records that share a subjectclassid into one row holding the question's total, average score and
 * score rate, and binds that table to a read-only grid. The label shows the class name, the record
 * count of the last group and the unit name, and the grade badge is chosen from a number read from
 * grade.dat. The save image exports the same table to Excel under a heading built from the label
 * text, and the exit image opens PerUnitInfo and disposes this form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace EvaluateExe
{
    public class PerSubjectDetail : Form
    {
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label lblClassInfo;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.DataGridViewTextBoxColumn subjectname;
        private System.Windows.Forms.DataGridViewTextBoxColumn total;
        private System.Windows.Forms.DataGridViewTextBoxColumn score;
        private System.Windows.Forms.DataGridViewTextBoxColumn rate;
        private System.Windows.Forms.PictureBox picBoxExit;
        private System.Windows.Forms.PictureBox picBoxSave;
        private System.Windows.Forms.PictureBox picBoxGrade;

        /// <summary>
        /// Disposes the designer's component container along with the form.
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
        /// Builds the layout and wires the Load, click and hover handlers; each grid column's
        /// DataPropertyName must match a column name in the table built at load.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.subjectname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.total = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.score = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblClassInfo = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.picBoxExit = new System.Windows.Forms.PictureBox();
            this.picBoxSave = new System.Windows.Forms.PictureBox();
            this.picBoxGrade = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxExit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxGrade)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.ActiveCaptionText;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(204)))), ((int)(((byte)(240)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.subjectname,
            this.total,
            this.score,
            this.rate});
            this.dataGridView1.Location = new System.Drawing.Point(141, 227);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(444, 300);
            this.dataGridView1.TabIndex = 0;
            // 
            // subjectname
            // 
            this.subjectname.DataPropertyName = "subjectname";
            this.subjectname.HeaderText = "Part名称";
            this.subjectname.Name = "subjectname";
            this.subjectname.ReadOnly = true;
            // 
            // total
            // 
            this.total.DataPropertyName = "total";
            this.total.HeaderText = "当前题分数";
            this.total.Name = "total";
            this.total.ReadOnly = true;
            // 
            // score
            // 
            this.score.DataPropertyName = "score";
            this.score.HeaderText = "平均得分";
            this.score.Name = "score";
            this.score.ReadOnly = true;
            // 
            // rate
            // 
            this.rate.DataPropertyName = "rate";
            this.rate.HeaderText = "得分率";
            this.rate.Name = "rate";
            this.rate.ReadOnly = true;
            // 
            // lblClassInfo
            // 
            this.lblClassInfo.AutoSize = true;
            this.lblClassInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblClassInfo.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblClassInfo.Location = new System.Drawing.Point(166, 172);
            this.lblClassInfo.Name = "lblClassInfo";
            this.lblClassInfo.Size = new System.Drawing.Size(214, 45);
            this.lblClassInfo.TabIndex = 6;
            this.lblClassInfo.Text = "班级：学校>年级>三(1)班  \t\r\n学生上传人数：2\t    \r\n单元：Unit 1";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::EvaluateExe.EvaluateLocal.成绩分析表_title;
            this.pictureBox1.Location = new System.Drawing.Point(315, 114);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(159, 50);
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // picBoxExit
            // 
            this.picBoxExit.BackColor = System.Drawing.Color.Transparent;
            this.picBoxExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picBoxExit.Image = global::EvaluateExe.EvaluateLocal.退出;
            this.picBoxExit.Location = new System.Drawing.Point(673, 551);
            this.picBoxExit.Name = "picBoxExit";
            this.picBoxExit.Size = new System.Drawing.Size(92, 30);
            this.picBoxExit.TabIndex = 10;
            this.picBoxExit.TabStop = false;
            this.picBoxExit.MouseLeave += new System.EventHandler(this.picBoxExit_MouseLeave);
            this.picBoxExit.Click += new System.EventHandler(this.btnReturn_Click);
            this.picBoxExit.MouseEnter += new System.EventHandler(this.picBoxExit_MouseEnter);
            // 
            // picBoxSave
            // 
            this.picBoxSave.BackColor = System.Drawing.Color.Transparent;
            this.picBoxSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picBoxSave.Image = global::EvaluateExe.EvaluateLocal.导出到Excel;
            this.picBoxSave.Location = new System.Drawing.Point(564, 551);
            this.picBoxSave.Name = "picBoxSave";
            this.picBoxSave.Size = new System.Drawing.Size(92, 30);
            this.picBoxSave.TabIndex = 10;
            this.picBoxSave.TabStop = false;
            this.picBoxSave.MouseLeave += new System.EventHandler(this.picBoxSave_MouseLeave);
            this.picBoxSave.Click += new System.EventHandler(this.btnSave_Click);
            this.picBoxSave.MouseEnter += new System.EventHandler(this.picBoxSave_MouseEnter);
            // 
            // picBoxGrade
            // 
            this.picBoxGrade.BackColor = System.Drawing.Color.Transparent;
            this.picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main01;
            this.picBoxGrade.Location = new System.Drawing.Point(645, 68);
            this.picBoxGrade.Name = "picBoxGrade";
            this.picBoxGrade.Size = new System.Drawing.Size(153, 35);
            this.picBoxGrade.TabIndex = 18;
            this.picBoxGrade.TabStop = false;
            // 
            // PerSubjectDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::EvaluateExe.EvaluateLocal.表格背景;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.picBoxGrade);
            this.Controls.Add(this.picBoxSave);
            this.Controls.Add(this.picBoxExit);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblClassInfo);
            this.Controls.Add(this.dataGridView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PerSubjectDetail";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "评价系统-成绩分析表";
            this.Load += new System.EventHandler(this.PerSubjectDetail_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxExit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxGrade)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Folder holding the offline XML data; the subject file name below is appended to it at
        /// load.
        /// </summary>
        string savePath = Application.StartupPath + "\\xmldata\\";
        string offLineSubjectInfoFile = "SubjectInfo.xml";
        private string[] columnsNameList;
        DataSet ds;
        DataTable table;
        DataRow[] rows;
        int classId;
        int unitclassId;

        /// <summary>
        /// Set each time a group is closed, so it ends up as the record count of the last group, or
        /// stays 0 if loading fails before any group closes.
        /// </summary>
        int studentsNum=0;

        public PerSubjectDetail()
        {
            InitializeComponent();
        }

        private void PerSubjectDetail_Load(object sender, EventArgs e)
        {

            table = new DataTable();

            // The first four columns feed the grid; unitinfoid, num and subjectclassid exist only
            // for grouping and are removed once the rates are computed.
            DataColumn[] dataC = new DataColumn[] { new DataColumn("subjectname", System.Type.GetType("System.String")),
                new DataColumn("total", System.Type.GetType("System.Int32")),
                new DataColumn("score", System.Type.GetType("System.Int32")),
                new DataColumn("rate", System.Type.GetType("System.String")),
                new DataColumn("unitinfoid", System.Type.GetType("System.Int32")),
                new DataColumn("num", System.Type.GetType("System.Int32")),
                new DataColumn("subjectclassid", System.Type.GetType("System.Int32"))};
            table.Columns.AddRange(dataC);

            TeacherInfoSave tis = new TeacherInfoSave();
            try
            {
                DataLayer dataLayer = new DataLayer();

                ds = dataLayer.Open(savePath + offLineSubjectInfoFile);

                classId = tis.classid;
                unitclassId = tis.unitclassid;

                // Sorting by subjectclassid first puts all records of one question next to each
                // other, which the merge below relies on because it only compares against the last
                // table row.
                rows = ds.Tables[0].Select("classid=" + classId + " and unitclassid=" + unitclassId, "subjectclassid,unitinfoid");

                foreach (DataRow rw in rows)
                {
                    if (table.Rows.Count == 0)
                    {
                        DataRow dataR = table.NewRow();
                        dataR["subjectname"] = rw["subjectname"];
                        dataR["total"] = rw["total"];
                        dataR["score"] = rw["score"];
                        dataR["unitinfoid"] = rw["unitinfoid"];
                        dataR["num"] = 1;
                        dataR["subjectclassid"] = rw["subjectclassid"];
                        table.Rows.Add(dataR);
                    }
                    else
                    {
                        // Only the most recent row is checked, so a subjectclassid that came back
                        // later in the sequence would start a second row.
                        int rowsindex = table.Rows.Count - 1;

                        if (table.Rows[rowsindex]["subjectclassid"].ToString() == rw["subjectclassid"].ToString())
                        {
                            // While a group is open, score holds the running sum and num the
                            // record count, not an average.
                            table.Rows[rowsindex]["score"] = (int)table.Rows[rowsindex]["score"] + int.Parse(rw["score"].ToString());
                            table.Rows[rowsindex]["num"] = (int)table.Rows[rowsindex]["num"] + 1;
                        }
                        else
                        {
                            // Closes the previous group: rate is average over total. For example,
                            // scores 8 and 6 with total 10 give sum 14, num 2, average 7.0, rate
                            // 0.7, formatted by "{0:p}" as a percentage string with two decimals
                            // under the current culture.
                            double score1 = ((int)table.Rows[rowsindex]["score"] * 1.0 / (int)table.Rows[rowsindex]["num"]) / int.Parse(table.Rows[rowsindex]["total"].ToString());
                            studentsNum = (int)table.Rows[rowsindex]["num"];
                            table.Rows[rowsindex]["rate"] = string.Format("{0:p}", score1);
                            // Integer division truncates the stored average, so a sum of 15 over 2
                            // records shows 7.
                            int score2 = (int)table.Rows[rowsindex]["score"] / (int)table.Rows[rowsindex]["num"];
                            table.Rows[rowsindex]["score"] = score2.ToString();

                            DataRow dataR = table.NewRow();
                            dataR["subjectname"] = rw["subjectname"];
                            dataR["total"] = rw["total"];
                            dataR["score"] = rw["score"];
                            dataR["unitinfoid"] = rw["unitinfoid"];
                            dataR["num"] = 1;
                            dataR["subjectclassid"] = rw["subjectclassid"];
                            table.Rows.Add(dataR);

                        }

                    }
                }

                // The loop never closes the final group, so it is closed here. With no matching
                // records rowID is -1, the indexing throws and control goes to the catch below.
                int rowID = table.Rows.Count - 1;

                double score = ((int)table.Rows[rowID]["score"] * 1.0 / (int)table.Rows[rowID]["num"]) / int.Parse(table.Rows[rowID]["total"].ToString());
                studentsNum = (int)table.Rows[rowID]["num"];
                table.Rows[rowID]["rate"] = string.Format("{0:p}", score);
                int sc = (int)table.Rows[rowID]["score"] / (int)table.Rows[rowID]["num"];
                table.Rows[rowID]["score"] = sc.ToString();

                // Header texts passed to the Excel export; the grid takes its own headers from the
                // designer.
                columnsNameList = new string[4] { "题  名", "当前题分数", "平均得分", "得分率" };
                string[] helperColumns = new string[3] { "unitinfoid", "num", "subjectclassid" };

                foreach (string columnName in helperColumns)
                {
                    // Removing the helper columns afterwards leaves only the four displayed
                    // columns for both the grid and the export.
                    table.Columns.Remove(columnName);
                }
            }
            catch (System.Exception)
            {
                // Any failure in reading, filtering or merging ends with a message box; the grid
                // is still bound to whatever the table holds at that point.
                MessageBox.Show(this, "错误",EvaluateLocal.productName);
            }

            // Turning off automatic columns keeps the grid to the four designer columns, matched
            // by DataPropertyName.
            dataGridView1.AutoGenerateColumns = false;
            dataGridView1.DataSource = table;


            this.lblClassInfo.Text = "班级:" + tis.classname + "\n学生上传人数:" + studentsNum + "\n单元:" + tis.unitname;

            this.ReadGradeNumber();
        }

        /// <summary>
        /// 读文件 设置年级图片
        /// </summary>
        private void ReadGradeNumber()
        {
            // Reads the line tagged "#grade" from grade.dat and parses the text after the colon; a
            // non-numeric value throws from int.Parse and is not caught here.
            int gradeN = 1;

            FileIO fio = new FileIO();
            string strLine = fio.ReadFileByLineSymbol(Application.StartupPath + "\\grade.dat", "#grade");
            strLine = fio.SubStringWithSymbol(strLine, ":");
            gradeN = int.Parse(strLine);
            fio = null;

            // Grades 1 to 12 each pick their own badge image, and any other number falls back to
            // main01.
            switch (gradeN)
            {
                case 1: this.picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main01; break;
                case 2: this.picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main02; break;
                case 3: this.picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main03; break;
                case 4: this.picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main04; break;
                case 5: this.picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main05; break;
                case 6: this.picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main06; break;
                case 7: this.picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main07; break;
                case 8: this.picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main08; break;
                case 9: this.picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main09; break;
                case 10: this.picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main10; break;
                case 11: this.picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main11; break;
                case 12: this.picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main12; break;
                default: this.picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main01; break;
            }
        }

        /// <summary>
        /// Opens a new PerUnitInfo form, then hides and disposes this one.
        /// </summary>
        private void btnReturn_Click(object sender, EventArgs e)
        {
            PerUnitInfo perUnit = new PerUnitInfo();
            perUnit.Show();
            this.Hide();
            this.Dispose();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The export heading reuses the label text, with two spaces put before the unit label.
            string headText = this.lblClassInfo.Text;
            ExcelExport excel = new ExcelExport();
            try
            {
                headText = headText.Replace("单元", "  单元");
                // Uses the table and columnsNameList prepared at load; if load failed, the table
                // may still carry helper columns and columnsNameList may be null.
                excel.ExptExcel(table, headText, columnsNameList);
            }
            catch (System.Exception)
            {
                MessageBox.Show(this, "保存到Excel时出错了",EvaluateLocal.productName);
            }
        }

        #region 鼠标转变事件
        /// <summary>
        /// Hover handlers swap each image to its "h" variant on enter and restore the normal image
        /// on leave.
        /// </summary>
        private void picBoxExit_MouseEnter(object sender, EventArgs e)
        {
            this.picBoxExit.Image = global::EvaluateExe.EvaluateLocal.退出h;
        }

        private void picBoxExit_MouseLeave(object sender, EventArgs e)
        {
            this.picBoxExit.Image = global::EvaluateExe.EvaluateLocal.退出;
        }

        private void picBoxSave_MouseEnter(object sender, EventArgs e)
        {
            this.picBoxSave.Image = global::EvaluateExe.EvaluateLocal.导出到Excelh;
        }

        private void picBoxSave_MouseLeave(object sender, EventArgs e)
        {
            this.picBoxSave.Image = global::EvaluateExe.EvaluateLocal.导出到Excel;
        }
        #endregion
    }
}
