/*
 * A dialog for picking the student an imported record belongs to. On load it prefills the name
 * from the #name line of record.txt, and the search button asks the server for matching students
 * of the logged-in user. OK stores the selected row's id in Program.offLineStudentId. The load
 * step resets that field to 0, so a caller reading it after the dialog closes sees 0 when no row
 * was chosen.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace EvaluateExe
{
    /// <summary>
    /// 导入记录时查找对应的学生；选定后学生ID保存在 Program.offLineStudentId
    /// </summary>
    public class SearchStudent : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
        private System.Windows.Forms.DataGridViewTextBoxColumn truename;
        private System.Windows.Forms.DataGridViewTextBoxColumn classname;
        private System.Windows.Forms.Button btnOK;
        private System.ComponentModel.IContainer components = null;

        public SearchStudent()
        {
            InitializeComponent();
        }

        private void SearchStudent_Load(object sender, EventArgs e)
        {
            Program.offLineStudentId = 0;
            StudentInfoSave sis = new StudentInfoSave();
            FileIO fio = new FileIO();
            // If record.txt has no #name line, both helpers return String.Empty and the name box
            // starts empty.
            string name = fio.ReadFileByLineSymbol(sis.zipFile + "record.txt", "#name");
            txtName.Text = fio.SubStringWithSymbol(name, ":");
        }

        //查找
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                EvaluateDataSvr.EvaluateDataService svr = new EvaluateDataSvr.EvaluateDataService();
                DataSet ds = svr.SearchStudentInfo(txtName.Text.Trim(), Program.userId);
                dataGridView1.AutoGenerateColumns = false;
                // AutoGenerateColumns is off, so only the id, truename and classname columns set
                // up in InitializeComponent appear, bound through their DataPropertyName.
                dataGridView1.DataSource = ds.Tables[0];
            }
            catch (Exception)
            {
                // Any exception, including a server-side error, shows this same connection message
                // and leaves the grid unchanged.
                MessageBox.Show(this, "无法连接远程服务器，请稍后重试", EvaluateLocal.productName);
            }
        }

        //确定
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (dataGridView1.CurrentRow != null)
            {
                Program.offLineStudentId = int.Parse(dataGridView1.CurrentRow.Cells["id"].Value.ToString());
            }
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.truename = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.classname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "学生姓名：";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(83, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(150, 21);
            this.txtName.TabIndex = 0;
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(245, 10);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 23);
            this.btnSearch.TabIndex = 1;
            this.btnSearch.Text = "查找";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.id,
            this.truename,
            this.classname});
            this.dataGridView1.Location = new System.Drawing.Point(12, 42);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(390, 180);
            this.dataGridView1.TabIndex = 2;
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            this.id.HeaderText = "编号";
            this.id.Name = "id";
            this.id.Width = 60;
            // 
            // truename
            // 
            this.truename.DataPropertyName = "truename";
            this.truename.HeaderText = "姓 名";
            this.truename.Name = "truename";
            // 
            // classname
            // 
            this.classname.DataPropertyName = "classname";
            this.classname.HeaderText = "班 级";
            this.classname.Name = "classname";
            this.classname.Width = 170;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(327, 230);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // SearchStudent
            // 
            this.AcceptButton = this.btnSearch;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(414, 265);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchStudent";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "评价系统-查找学生";
            this.Load += new System.EventHandler(this.SearchStudent_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
