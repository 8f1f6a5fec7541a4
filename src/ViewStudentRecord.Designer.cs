namespace EvaluateExe
{
    partial class ViewStudentRecord
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbBoxClasses = new System.Windows.Forms.ComboBox();
            this.cbBoxUnitName = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.picBoxExit = new System.Windows.Forms.PictureBox();
            this.picBoxView = new System.Windows.Forms.PictureBox();
            this.picBoxGrade = new System.Windows.Forms.PictureBox();
            this.lblMessage = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxExit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxGrade)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::EvaluateExe.EvaluateLocal.图标;
            this.pictureBox1.Location = new System.Drawing.Point(187, 145);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(80, 77);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(242, 246);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(142, 15);
            this.label1.TabIndex = 4;
            this.label1.Text = "请选择要查看的班级";
            // 
            // cbBoxClasses
            // 
            this.cbBoxClasses.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBoxClasses.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbBoxClasses.FormattingEnabled = true;
            this.cbBoxClasses.Items.AddRange(new object[] {
            "示范学校>一年级>一（1）班"});
            this.cbBoxClasses.Location = new System.Drawing.Point(245, 267);
            this.cbBoxClasses.Name = "cbBoxClasses";
            this.cbBoxClasses.Size = new System.Drawing.Size(304, 23);
            this.cbBoxClasses.TabIndex = 6;
            this.cbBoxClasses.SelectedIndexChanged += new System.EventHandler(this.cbBoxClasses_SelectedIndexChanged);
            // 
            // cbBoxUnitName
            // 
            this.cbBoxUnitName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBoxUnitName.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbBoxUnitName.FormattingEnabled = true;
            this.cbBoxUnitName.Location = new System.Drawing.Point(245, 334);
            this.cbBoxUnitName.Name = "cbBoxUnitName";
            this.cbBoxUnitName.Size = new System.Drawing.Size(219, 23);
            this.cbBoxUnitName.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(242, 313);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(172, 15);
            this.label2.TabIndex = 4;
            this.label2.Text = "请选择要查看的班级单元";
            // 
            // picBoxExit
            // 
            this.picBoxExit.BackColor = System.Drawing.Color.Transparent;
            this.picBoxExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picBoxExit.Image = global::EvaluateExe.EvaluateLocal.退出;
            this.picBoxExit.Location = new System.Drawing.Point(681, 548);
            this.picBoxExit.Name = "picBoxExit";
            this.picBoxExit.Size = new System.Drawing.Size(92, 30);
            this.picBoxExit.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picBoxExit.TabIndex = 9;
            this.picBoxExit.TabStop = false;
            this.picBoxExit.MouseLeave += new System.EventHandler(this.picBoxExit_MouseLeave);
            this.picBoxExit.Click += new System.EventHandler(this.btnReturn_Click);
            this.picBoxExit.MouseEnter += new System.EventHandler(this.picBoxExit_MouseEnter);
            // 
            // picBoxView
            // 
            this.picBoxView.BackColor = System.Drawing.Color.Transparent;
            this.picBoxView.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picBoxView.Image = global::EvaluateExe.EvaluateLocal.chakanbtnimg;
            this.picBoxView.Location = new System.Drawing.Point(470, 331);
            this.picBoxView.Name = "picBoxView";
            this.picBoxView.Size = new System.Drawing.Size(76, 30);
            this.picBoxView.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picBoxView.TabIndex = 9;
            this.picBoxView.TabStop = false;
            this.picBoxView.MouseLeave += new System.EventHandler(this.picBoxView_MouseLeave);
            this.picBoxView.Click += new System.EventHandler(this.btnView_Click);
            this.picBoxView.MouseEnter += new System.EventHandler(this.picBoxView_MouseEnter);
            // 
            // picBoxGrade
            // 
            this.picBoxGrade.BackColor = System.Drawing.Color.Transparent;
            this.picBoxGrade.Image = global::EvaluateExe.EvaluateLocal.main01;
            this.picBoxGrade.Location = new System.Drawing.Point(645, 68);
            this.picBoxGrade.Name = "picBoxGrade";
            this.picBoxGrade.Size = new System.Drawing.Size(153, 35);
            this.picBoxGrade.TabIndex = 16;
            this.picBoxGrade.TabStop = false;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage.ForeColor = System.Drawing.Color.Red;
            this.lblMessage.Location = new System.Drawing.Point(243, 466);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(11, 12);
            this.lblMessage.TabIndex = 17;
            this.lblMessage.Text = "k";
            // 
            // ViewStudentRecord
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::EvaluateExe.EvaluateLocal.选择要查看的班级;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.picBoxGrade);
            this.Controls.Add(this.picBoxView);
            this.Controls.Add(this.picBoxExit);
            this.Controls.Add(this.cbBoxUnitName);
            this.Controls.Add(this.cbBoxClasses);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ViewStudentRecord";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "评价系统-选择班级单元";
            this.Load += new System.EventHandler(this.ViewStudentRecord_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxExit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxGrade)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbBoxClasses;
        private System.Windows.Forms.ComboBox cbBoxUnitName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox picBoxExit;
        private System.Windows.Forms.PictureBox picBoxView;
        private System.Windows.Forms.PictureBox picBoxGrade;
        private System.Windows.Forms.Label lblMessage;
    }
}
