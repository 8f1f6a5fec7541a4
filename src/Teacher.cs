/*
 * Main teacher window of the evaluation tool, with picture-box buttons for launching the study
 * program, downloading student records, importing a student's zipped record, viewing records and
 * exiting. Receiving and importing both ping a host taken from modiurl.dat, and the real work runs
 * in the ping-completed callbacks. Receiving saves server datasets as XML under savePath and
 * downloads each student's work zip under userdata. The saved class file is stamped with the login
 * name, and the view button only opens the viewer when that name matches the current login. Login
 * state comes from Program's static fields, and a teacher id of 0 is treated as not logged in.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Data;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using System.Net;
using System.Net.NetworkInformation;

namespace EvaluateExe
{
	/// <summary>
	/// A borderless, centered 800x600 form. Buttons are picture boxes whose images switch between
	/// normal, hover and disabled variants.
	/// </summary>
	public class Teacher : System.Windows.Forms.Form
	{
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label txtConnect;
        private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.PictureBox picBoxLearn;
        private System.Windows.Forms.PictureBox picBoxReceive;
        private System.Windows.Forms.PictureBox picBoxImport;
        private System.Windows.Forms.PictureBox picBoxView;
        private System.Windows.Forms.PictureBox picBoxExit;
        private System.Windows.Forms.PictureBox picBoxGrade;

		/// <summary>
		/// Backing store for englishTeacherId. It is copied from Program.userId on load and again
		/// after the receive-button login prompt.
		/// </summary>
		private int _teacherId;
		/// <summary>
		/// The data layer and its last dataset are shared across handlers. SaveXmlData nulls ds
		/// between fetches so each step starts without a leftover table.
		/// </summary>
		private DataLayer dl;
		private DataSet ds;
        private FileIO fileio;

		/// <summary>
		/// Result code from UploadResult.ReadAllResult during import: 1 succeeded, -1 no network,
		/// -2 upload failed, anything else means the zip lacked the needed file.
		/// </summary>
		int success ;//是否成功导入数据

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Every offline XML file below is combined with this folder. Teacher_Load creates it if it
		/// is missing.
		/// </summary>
		string savePath = Application.StartupPath + "\\xmldata\\";//学生记录文件夹
		//保存教师班级信息的xml文件
		string offLineClassFile = "Classes.xml";//保存班级信息的xml文件
		string offLineUnitFile = "UnitNames.xml";//保存单元名称的xml文件
		string offLineUnitInfoFile = "UnitInfoes.xml";//保存单元信息的xml文件
		string offLineSubjectInfoFile = "SubjectInfo.xml";//保存题库信息的xml文件

		/// <summary>
		/// Only builds the controls and wires their handlers. Data-dependent setup waits for the
		/// Load event.
		/// </summary>
		public Teacher()
		{
      
			InitializeComponent();

		}

        /// <summary>
        /// 组件初始化
        /// </summary>
        private void InitializeComponent()
        {
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.txtConnect = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.picBoxLearn = new System.Windows.Forms.PictureBox();
            this.picBoxReceive = new System.Windows.Forms.PictureBox();
            this.picBoxImport = new System.Windows.Forms.PictureBox();
            this.picBoxView = new System.Windows.Forms.PictureBox();
            this.picBoxExit = new System.Windows.Forms.PictureBox();
            this.picBoxGrade = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxLearn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxReceive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxImport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxExit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxGrade)).BeginInit();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // txtConnect
            // 
            this.txtConnect.AutoSize = true;
            this.txtConnect.BackColor = System.Drawing.Color.Transparent;
            this.txtConnect.ForeColor = System.Drawing.Color.White;
            this.txtConnect.Location = new System.Drawing.Point(12, 560);
            this.txtConnect.Name = "txtConnect";
            this.txtConnect.Size = new System.Drawing.Size(53, 12);
            this.txtConnect.TabIndex = 4;
            this.txtConnect.Text = "联机模式";
            this.txtConnect.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.progressBar1);
            this.panel1.Location = new System.Drawing.Point(221, 130);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(351, 85);
            this.panel1.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(88, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(137, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "正在从网络下载数据文件";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(22, 18);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(307, 23);
            this.progressBar1.TabIndex = 0;
            // 
            // picBoxLearn
            // 
            this.picBoxLearn.BackColor = System.Drawing.Color.Transparent;
            this.picBoxLearn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picBoxLearn.Image = EvaluateLocal.进入学习模块;
            this.picBoxLearn.Location = new System.Drawing.Point(247, 420);
            this.picBoxLearn.Name = "picBoxLearn";
            this.picBoxLearn.Size = new System.Drawing.Size(299, 82);
            this.picBoxLearn.TabIndex = 6;
            this.picBoxLearn.TabStop = false;
            this.picBoxLearn.MouseLeave += new System.EventHandler(this.picBoxLearn_MouseLeave);
            this.picBoxLearn.Click += new System.EventHandler(this.btnStartStudy_Click);
            this.picBoxLearn.MouseEnter += new System.EventHandler(this.picBoxLearn_MouseEnter);
            // 
            // picBoxReceive
            // 
            this.picBoxReceive.BackColor = System.Drawing.Color.Transparent;
            this.picBoxReceive.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picBoxReceive.Image = EvaluateLocal.收取最新学生做题记录;
            this.picBoxReceive.Location = new System.Drawing.Point(246, 133);
            this.picBoxReceive.Name = "picBoxReceive";
            this.picBoxReceive.Size = new System.Drawing.Size(299, 82);
            this.picBoxReceive.TabIndex = 6;
            this.picBoxReceive.TabStop = false;
            this.picBoxReceive.MouseLeave += new System.EventHandler(this.picBoxReceive_MouseLeave);
            this.picBoxReceive.Click += new System.EventHandler(this.btnReceive_Click);
            this.picBoxReceive.MouseEnter += new System.EventHandler(this.picBoxReceive_MouseEnter);
            // 
            // picBoxImport
            // 
            this.picBoxImport.BackColor = System.Drawing.Color.Transparent;
            this.picBoxImport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picBoxImport.Image = EvaluateLocal.导入学生记录;
            this.picBoxImport.Location = new System.Drawing.Point(247, 229);
            this.picBoxImport.Name = "picBoxImport";
            this.picBoxImport.Size = new System.Drawing.Size(299, 82);
            this.picBoxImport.TabIndex = 6;
            this.picBoxImport.TabStop = false;
            this.picBoxImport.MouseLeave += new System.EventHandler(this.picBoxImport_MouseLeave);
            this.picBoxImport.Click += new System.EventHandler(this.btnImportRecord_Click);
            this.picBoxImport.MouseEnter += new System.EventHandler(this.picBoxImport_MouseEnter);
            // 
            // picBoxView
            // 
            this.picBoxView.BackColor = System.Drawing.Color.Transparent;
            this.picBoxView.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picBoxView.Image = EvaluateLocal.查看学生做题记录;
            this.picBoxView.Location = new System.Drawing.Point(247, 324);
            this.picBoxView.Name = "picBoxView";
            this.picBoxView.Size = new System.Drawing.Size(299, 82);
            this.picBoxView.TabIndex = 6;
            this.picBoxView.TabStop = false;
            this.picBoxView.MouseLeave += new System.EventHandler(this.picBoxView_MouseLeave);
            this.picBoxView.Click += new System.EventHandler(this.btnViewRecord_Click);
            this.picBoxView.MouseEnter += new System.EventHandler(this.picBoxView_MouseEnter);
            // 
            // picBoxExit
            // 
            this.picBoxExit.BackColor = System.Drawing.Color.Transparent;
            this.picBoxExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picBoxExit.Image = EvaluateLocal.退出;
            this.picBoxExit.Location = new System.Drawing.Point(681, 540);
            this.picBoxExit.Name = "picBoxExit";
            this.picBoxExit.Size = new System.Drawing.Size(92, 30);
            this.picBoxExit.TabIndex = 6;
            this.picBoxExit.TabStop = false;
            this.picBoxExit.MouseLeave += new System.EventHandler(this.picBoxExit_MouseLeave);
            this.picBoxExit.Click += new System.EventHandler(this.btnExit_Click);
            this.picBoxExit.MouseEnter += new System.EventHandler(this.picBoxExit_MouseEnter);
            // 
            // picBoxGrade
            // 
            this.picBoxGrade.BackColor = System.Drawing.Color.Transparent;
            this.picBoxGrade.Image = EvaluateLocal.main01;
            this.picBoxGrade.Location = new System.Drawing.Point(645, 68);
            this.picBoxGrade.Name = "picBoxGrade";
            this.picBoxGrade.Size = new System.Drawing.Size(153, 35);
            this.picBoxGrade.TabIndex = 15;
            this.picBoxGrade.TabStop = false;
            // 
            // Teacher
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.picBoxGrade);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.picBoxView);
            this.Controls.Add(this.picBoxImport);
            this.Controls.Add(this.picBoxReceive);
            this.Controls.Add(this.picBoxExit);
            this.Controls.Add(this.picBoxLearn);
            this.Controls.Add(this.txtConnect);
            this.BackgroundImage = EvaluateLocal.主界面;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Teacher";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "评价系统-教师主界面";
            this.Load += new System.EventHandler(this.Teacher_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxLearn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxReceive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxImport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxExit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxGrade)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only disposes the designer container when called explicitly. Finalizer-driven calls
			// skip straight to the base class.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void Teacher_Load(object sender, System.EventArgs e)
		{
            // The folder must exist before SaveXmlData writes into it.
            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }
            // An empty login name disables receive, import and view and shows their greyed images.
            // Disabled controls get no mouse events, so the hover handlers never swap those images
            // back.
            if (Program.userLoginName == String.Empty)
            {
                picBoxReceive.Enabled = false;
                picBoxReceive.Image = EvaluateLocal.收取最新学生做题记录h1;
                picBoxImport.Enabled = false;
                picBoxImport.Image = EvaluateLocal.导入学生记录h1;
                picBoxView.Enabled = false;
                picBoxView.Image = EvaluateLocal.查看学生做题记录h1;
            }
			_teacherId = Program.userId;
			// The download progress panel stays hidden until a receive actually starts.
			this.panel1.Visible = false ;
            ReadGradeNumber();
		}

        /// <summary>
        /// Picks the grade badge from the "#grade" line of grade.dat, using the text after ":".
        /// Values 1 to 12 each map to their own image, and any other number falls back to the
        /// grade-1 image.
        /// </summary>
        private void ReadGradeNumber()
        {
            int gradeValue = 1;
            FileIO fio = new FileIO();
            string gradeString = fio.ReadFileByLineSymbol(Application.StartupPath + "\\grade.dat", "#grade");
            gradeString = fio.SubStringWithSymbol(gradeString, ":");
            gradeValue = int.Parse(gradeString);
            fio = null;
            switch (gradeValue)
            {
                case 1:
                    this.picBoxGrade.Image = EvaluateLocal.main01;
                    break;
                case 2:
                    this.picBoxGrade.Image = EvaluateLocal.main02;
                    break;
                case 3:
                    this.picBoxGrade.Image = EvaluateLocal.main03;
                    break;
                case 4:
                    this.picBoxGrade.Image = EvaluateLocal.main04;
                    break;
                case 5:
                    this.picBoxGrade.Image = EvaluateLocal.main05;
                    break;
                case 6:
                    this.picBoxGrade.Image = EvaluateLocal.main06;
                    break;
                case 7:
                    this.picBoxGrade.Image = EvaluateLocal.main07;
                    break;
                case 8:
                    this.picBoxGrade.Image = EvaluateLocal.main08;
                    break;
                case 9:
                    this.picBoxGrade.Image = EvaluateLocal.main09;
                    break;
                case 10:
                    this.picBoxGrade.Image = EvaluateLocal.main10;
                    break;
                case 11:
                    this.picBoxGrade.Image = EvaluateLocal.main11;
                    break;
                case 12:
                    this.picBoxGrade.Image = EvaluateLocal.main12;
                    break;
                default:
                    this.picBoxGrade.Image = EvaluateLocal.main01;
                    break;

            }
        }

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			// Disposes the form before exiting the message loop.
			Dispose();
			Application.Exit();
		}

		/// <summary>
		/// The viewer opens only when Classes.xml exists, has rows, and its first row's userName
		/// equals the current login. So data received under another account, or a class list with
		/// no rows, counts as not yet received.
		/// </summary>
		private void btnViewRecord_Click(object sender, System.EventArgs e)
		{
			if(!File.Exists(savePath + offLineClassFile))
			{
				MessageBox.Show  (this,"您还没有收取任何数据，请点击收取最新学生记录。",EvaluateLocal.productName);
			}
			else
			{
				dl = new DataLayer();
				ds = dl.Open(savePath + offLineClassFile);
				//判断是否是刚才下载下来的文件,方法：用户名是否一致（没有班级的文件不算收取过）
				if(ds.Tables[0].Rows.Count == 0 || ds.Tables[0].Rows[0]["userName"].ToString() != Program.userLoginName)
				{
					MessageBox.Show  (this,"您还没有收取任何数据，请点击收取最新学生记录。",EvaluateLocal.productName);
					return;
				}
				ViewStudentRecord v = new ViewStudentRecord();
				v.Show();
				// The main form is hidden rather than closed, so the viewer runs while this window
				// stays alive.
				this.Hide();
			}


		}

		/// <summary>
		/// Starts the study program fresh. Removing viewsingle.dat and killing every process named
		/// "play" makes sure only one instance runs, started with the literal argument "args". Any
		/// failure, such as a missing play.exe, shows a single error message.
		/// </summary>
		private void btnStartStudy_Click(object sender, System.EventArgs e)
		{
			try
			{
                string st = Application.StartupPath;
                if (File.Exists(st + "\\viewsingle.dat"))
                {
                    File.Delete(st + "\\viewsingle.dat");
                }
                Process[] ps = Process.GetProcesses();
                foreach (Process p in ps)
                {
                    if (p.ProcessName == "play") p.Kill();
                }
                Process pNew = new Process();
                pNew.StartInfo.FileName = Application.StartupPath + "\\play.exe";
                pNew.StartInfo.Arguments = "args";
                pNew.Start();
			}
			catch (Exception)
			{
				MessageBox.Show(this,"打开学习模块时出错",EvaluateLocal.productName);
			}
		}

		private void btnReceive_Click(object sender, System.EventArgs e)
		{
			// When offline or without an id, the user is asked to log in, and the dialog's result
			// is not checked. The id is then reloaded from Program.userId either way, and the ping
			// decides whether downloading proceeds.
			if(!Program.isOnline || englishTeacherId == 0)
			{
				MessageBox.Show (this,"您还没有登录，请先登录",EvaluateLocal.productName);
				Login l = new Login(2);
				DialogResult dr = l.ShowDialog();
			}
			this.englishTeacherId = Program.userId;
            NetHelper h = new NetHelper();
            // TestNetStatus takes a callback, so the download itself happens in PingSuccessReceive
            // once the ping completes.
            h.TestNetStatus(RenlenexURL, new PingCompletedEventHandler(PingSuccessReceive));
			
		}

		/// <summary>
		/// A cancelled ping does nothing. A ping error shows a network message. Both Success and
		/// TimedOut count as reachable and mark the program online. Any other status reports that
		/// receiving failed.
		/// </summary>
		private void PingSuccessReceive(object sender, PingCompletedEventArgs e)
		{
			if(e.Cancelled)
			{
			}
			else if(e.Error!=null)
			{
				MessageBox.Show  (this,"连接网络时出错，请检查您的网络。",EvaluateLocal.productName);	
				return;
			}
			else if(e.Reply.Status == IPStatus.Success  || e.Reply.Status == IPStatus.TimedOut)
			{
				Program.isOnline = true;
				try
				{
					// The id is checked again here because the login dialog may have been closed
					// without signing in.
					if(this.englishTeacherId == 0)
					{
						MessageBox.Show  (this,"您还没有登录",EvaluateLocal.productName);	
						return ;
					}
					// The progress panel covers the receive button while SaveXmlData updates the
					// bar. The finally block hides it even when an exception occurs.
					this.panel1.Visible = true;
					SaveXmlData();
					MessageBox.Show(this,"已成功收取您所有学生的记录，您现在可以查看学生最新的成绩与分析！",EvaluateLocal.productName);

				}
				catch(System.Net.WebException)
				{
					// SaveXmlData has already said that the server can't be reached.
				}
				catch(Exception)
				{
					// Any non-network failure during download, including row parsing or file
					// errors from WriteInfoIntoFile, lands on this generic no-data message.
					MessageBox.Show(this,"没有相关数据",EvaluateLocal.productName);
				}
				finally
				{
					this.panel1.Visible = false ;
				}
			}
			else
			{
				MessageBox.Show  (this,"评价系统尝试收取服务器上的学生记录失败，\n请检测网络连接情况！",EvaluateLocal.productName);	
			}
		}

        /// <summary>
        /// 保存返回的数据成XML文件
        /// </summary>
		private void SaveXmlData()
		{
			// With no teacher id, nothing is fetched and no file is overwritten.
			if(englishTeacherId == 0)
			{
				return;
			}

			this.progressBar1.Maximum = 100;
			this.progressBar1.Minimum = 0;

			//1,保存ds到文件
			dl = new DataLayer();

			ds=null;
			try
			{
                //教师班级信息
                ds = dl.GetTeacherClassInfo(englishTeacherId, Program.ticketProtected);
				// The added userName column is filled with the login name on every class row.
				// btnViewRecord_Click later compares this column to tell whose data is on disk.
				DataColumn dc = new DataColumn("userName",Type.GetType("System.String"));
				ds.Tables[0].Columns.Add(dc);
				if(ds.Tables[0].Rows.Count > 0)
				{
					for(int i = 0;i<ds.Tables[0].Rows.Count;i++)
					{
						ds.Tables[0].Rows[i]["userName"] = Program.userLoginName;
					}
				}
                dl.savexml(ds, savePath + offLineClassFile);
				ds=null;
                //四川版单元名
                ds = dl.GetTeacherUnitClassInfo(englishTeacherId, Program.ticketProtected);
                dl.savexml(ds, savePath + offLineUnitFile);
				ds = null;
				
                //单元信息
                ds = dl.GetUnitInfoByTeacherId(englishTeacherId, Program.ticketProtected);
                dl.savexml(ds, savePath + offLineUnitInfoFile);
                // Progress is split evenly over the unit rows. With 3 rows, pbValue is 100/3 = 33,
                // so the bar steps through 0, 33 and 66, then jumps to 100 after the subject data
                // is saved.
                int count = ds.Tables[0].Rows.Count;
                int pbValue = 100 / count;               
                for (int i = 0; i < count;i++ )
                {
                    this.progressBar1.Value = i * pbValue;
                    // Each unit row is processed in order, and its boolean result is not checked.
                    // An exception stops the loop and skips saving the subject file.
                    this.WriteInfoIntoFile(i, ds.Tables[0]);
                }
				ds=null;
                //教材信息,题库信息
                ds = dl.GetAllSubjectInfoByTeacherId(englishTeacherId, Program.ticketProtected);
                dl.savexml(ds, savePath + offLineSubjectInfoFile);
                this.progressBar1.Value = 100;

			}
			catch(System.Net.WebException)
			{
              MessageBox.Show(this, "无法连接服务器，请稍后重试", EvaluateLocal.productName);
              // The exception is rethrown after the message so PingSuccessReceive can skip its
              // success message.
              throw;
			}

		
			ds=null;

		}

		/// <summary>
		/// Downloads one student's work zip for a unit row. Returns false when filepath is shorter
		/// than 3 characters or the download does not report 1. Returns true when the record
		/// already exists locally or the download succeeds.
		/// </summary>
		private bool WriteInfoIntoFile(int num,DataTable selectTable)
		{
			bool result=true;

			try
			{
				//1,下载学生作品的文件,放到指定路径
                string filePath = selectTable.Rows[num]["filepath"].ToString();
                if (filePath.Length < 3)
                {
                    return false;
                }
                int stuID = int.Parse(selectTable.Rows[num]["studentid"].ToString());
                int fileStartPos = filePath.LastIndexOf("\\") + 1;
                // The folder name is the last path segment with its final four characters removed.
                // For example, "a\b\work1.zip" gives "work1", so the record is expected at
                // userdata\<studentid>\work1\record.txt.
                string folderName = filePath.Substring(fileStartPos, filePath.Length - fileStartPos - 4);//学生作品的目录名
                string recordFile = "userdata\\" + stuID.ToString() + "\\" + folderName + "\\record.txt";//学生记录的路径+文件名
                string studentFolder = "userdata\\" + stuID.ToString() + "\\" + folderName + "\\";//学生作品的目录名
                // An existing record.txt skips the download, so previously fetched work stays
                // viewable offline and is not fetched again.
                if (File.Exists(Application.StartupPath + "\\" + recordFile))//如果本地存在则不从下载，以备离线状态查看
                {
                }
                else
                {
                    if (!Directory.Exists(Application.StartupPath + "\\" + studentFolder))
                    {
                        Directory.CreateDirectory(Application.StartupPath + "\\" + studentFolder);
                    }
                    UploadFile upload = new UploadFile();
                    // The zip is saved inside the student's folder under the same name, for
                    // example userdata\42\work1\work1.zip.
                    int sign = upload.DownFile(filePath, Application.StartupPath + "\\" + studentFolder + folderName + ".zip");

                    upload = null;
                    if (sign == 1)
                    {
                        result = true;
                    }
                    else
                    {
                        return false;
                    }
                }

            }
            catch (Exception ex)
			{
				// Rethrowing stops the unit loop at the first failing row. SaveXmlData shows its own
				// message for a WebException; every exception then reaches PingSuccessReceive.
				throw(ex);
			}
			return result;
		}

		/// <summary>
		/// Follows the same ping outcomes as PingSuccessReceive. On a reachable result, it lets the
		/// teacher pick a zip, unzips it, ties it to a student, and uploads the record.
		/// </summary>
		private void PingSuccessImport(object sender, PingCompletedEventArgs e)
		{
			if(e.Cancelled)
			{
			}
			else if(e.Error!=null)
			{
				MessageBox.Show(this,"连接网络时出错，请检查您的网络。",EvaluateLocal.productName);	
				return;
			}
			else if(e.Reply.Status == IPStatus.Success  || e.Reply.Status == IPStatus.TimedOut)
			{
				Program.isOnline = true;
				//导入各同学的记录
				try
				{
					this.openFileDialog1.DefaultExt = "zip";
					this.openFileDialog1.FileName ="";

					this.openFileDialog1.Filter = "压缩文件|*.zip";
					this.openFileDialog1.ShowDialog();
					string zipFilePath = this.openFileDialog1.FileName;
					// Separators are normalized to backslashes so the folder-name split below
					// works. A cancelled dialog leaves an empty name and hits the length check.
					zipFilePath = zipFilePath.Replace(Path.DirectorySeparatorChar, '\\');
					if(zipFilePath.Length < 2)
					{
						return;
					}

					string folderName = "";
					int fileStartPos = zipFilePath.LastIndexOf("\\") + 1;
					folderName = zipFilePath.Substring(fileStartPos, zipFilePath.Length - fileStartPos - 4);

					// Extraction goes to temp\<zip name without .zip>\. The archive must put
					// record.txt directly in that folder, or the import stops with a missing-file
					// message.
					string newFilePath = Application.StartupPath + "\\temp\\" + folderName + "\\";
					Zip zip = new Zip();
					zip.UnZip(zipFilePath,newFilePath); 
					zip = null;
					if(!File.Exists(newFilePath + "record.txt"))
					{
						MessageBox.Show(this,"对不起，压缩文件里不包含本系统的需求文件。\r\n请换一个文件重试", EvaluateLocal.productName);	
						return ;
					}

					StudentInfoSave s = new StudentInfoSave();
					s.zipFile = Application.StartupPath + "\\temp\\" + folderName + "\\";
					SearchStudent ss = new SearchStudent() ;
					ss.ShowDialog() ;
					ss.Dispose() ;
					int num = 0 ;
					// The student id is read from Program.offLineStudentId after the search dialog
					// closes. If it is still 0, the Reg(2) dialog runs and the id is read once
					// more.
					if(Program.offLineStudentId != 0)
					{
						num = Program.offLineStudentId ;
					}
					else
					{
						Reg r = new Reg(2) ;
						r.ShowDialog() ;
						r.Dispose() ;
						num = Program.offLineStudentId;
					}
					// Only a positive id uploads anything. Otherwise nothing is imported and the
					// user is told no valid student was chosen.
					if(num > 0)
					{
						UploadResult u = new UploadResult();
						success = u.ReadAllResult(Application.StartupPath + "\\temp\\" + folderName + "\\record.txt",num,zipFilePath);
						
						if(success == 1)
						{ 
							//导入成功
							MessageBox.Show(this,"恭喜！数据导入成功",EvaluateLocal.productName);
							return ;
						}
						else if(success == -1)
						{
							MessageBox.Show(this,"网络不通，不能上传。",EvaluateLocal.productName);
							return ;
						}
						else if(success == -2)
						{
							MessageBox.Show(this,"上传失败，请重试。",EvaluateLocal.productName);
							return;
						}

						else if(success == 0)
						{
							MessageBox.Show(this,"对不起，压缩文件里不包含本系统的需求文件。\r\r请换一个文件重试", EvaluateLocal.productName);	
							return;
						}
						else
						{
							MessageBox.Show(this,"对不起，压缩文件里不包含本系统的需求文件。\r\r请换一个文件重试", EvaluateLocal.productName);	
							return;
						}
					}
					else
					{
						MessageBox.Show(this,"没有指定一个正确的学生，数据没有导入!",EvaluateLocal.productName);	
					}
					
					
				}
				catch(Exception e1)
				{
					// Exceptions from the dialog, unzip or upload all end here with the
					// exception's message appended.
					MessageBox.Show(this,"评价系统尝试上传学生记录失败，请换一个文件重试!\n错误原因：" + e1.Message,EvaluateLocal.productName);	
					
				}
				

			}
			else
			{
				MessageBox.Show  (this,"评价系统尝试上传学生记录失败，\n请检测网络连接情况！",EvaluateLocal.productName);	

			}
		}

		private void btnImportRecord_Click(object sender, System.EventArgs e)
		{
            NetHelper h = new NetHelper();
            // The import itself waits for the ping callback, just like receiving.
            h.TestNetStatus(RenlenexURL, new PingCompletedEventHandler(PingSuccessImport));
		}

        /// <summary>
        /// 登录的免费用户ID
        /// </summary>
		public int englishTeacherId
		{
			get {return _teacherId;}	
			set {_teacherId = value;}
		}

        /// <summary>
        /// 免费版服务器地址
        /// </summary>
        private string RenlenexURL
        {
            get
            {
                this.fileio = new FileIO();
                if (File.Exists(Application.StartupPath + "\\modiurl.dat"))
                {
                    string url = this.fileio.ReadFileByLineSymbol(Application.StartupPath + "\\modiurl.dat", "#url");
                    url = this.fileio.SubStringWithSymbol(url, ":");
                    if (url.IndexOf("http://") >= 0)
                    {
                        url = url.Substring(7);
                        if (url.IndexOf(":") > 0)
                        {
                            url = url.Substring(0, url.IndexOf(":"));
                            return url;
                        }
                        else
                        {
                            int slashPos = url.IndexOf("/");
                            if (slashPos >= 0)
                            {
                                url = url.Substring(0, slashPos);
                            }
                            return url;
                        }

                    }
                    else
                    {
                        return "mail.evaluation-server.example";
                    }
                }
                else
                {
                    return "mail.evaluation-server.example";
                }
            }
        }

        #region 窗体上控件的事件相应代码
        /// <summary>
        /// Each button swaps to its "h" image on hover and back on leave. Disabled buttons keep the
        /// "h1" image set in Teacher_Load.
        /// </summary>
        private void picBoxLearn_MouseEnter(object sender, EventArgs e)
        {
            this.picBoxLearn.Image = EvaluateLocal.进入学习模块h;
        }

        private void picBoxLearn_MouseLeave(object sender, EventArgs e)
        {
            this.picBoxLearn.Image = EvaluateLocal.进入学习模块;
        }

        private void picBoxReceive_MouseEnter(object sender, EventArgs e)
        {
            this.picBoxReceive.Image = EvaluateLocal.收取最新学生做题记录h;
        }

        private void picBoxReceive_MouseLeave(object sender, EventArgs e)
        {
            this.picBoxReceive.Image = EvaluateLocal.收取最新学生做题记录;
        }

        private void picBoxImport_MouseEnter(object sender, EventArgs e)
        {
            this.picBoxImport.Image = EvaluateLocal.导入学生记录h;
        }

        private void picBoxImport_MouseLeave(object sender, EventArgs e)
        {
            this.picBoxImport.Image = EvaluateLocal.导入学生记录;
        }

        private void picBoxView_MouseEnter(object sender, EventArgs e)
        {
            this.picBoxView.Image = EvaluateLocal.查看学生做题记录h ;
        }

        private void picBoxView_MouseLeave(object sender, EventArgs e)
        {
            this.picBoxView.Image = EvaluateLocal.查看学生做题记录;
        }

        private void picBoxExit_MouseEnter(object sender, EventArgs e)
        {
            this.picBoxExit.Image = EvaluateLocal.退出h;
        }

        private void picBoxExit_MouseLeave(object sender, EventArgs e)
        {
            this.picBoxExit.Image = EvaluateLocal.退出;
        }
        #endregion

	}
}
