/*
 * Drives the login window of an evaluation program that treats users as students (type 1) or
 * teachers (type 2). On load it reads the grade from grade.dat, restores the last user name and a
 * per-grade saved user type from the registry, and then, once the form is showing, looks for a
 * marker file on an optical drive before it enables login and register. A login click pings a host
 * read from modiurl.dat, and the ping callback LoginSuccess carries out the rest of the login. If
 * the host can't be reached, it falls back to OffLineDoing. Otherwise it authenticates through
 * DataLayer, writes a record to logfiles.dat, and either starts play.exe for a student or opens
 * the Teacher form. The fields userName, userPwd, ds, usertype and curGradeNum carry state between
 * these handlers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Microsoft.Win32;
using System.Diagnostics;
using EvaluateExe.EvaluateDataSvr;
using EvaluateExe.UnitInfoSvr;
using System.Text;
using System.Net.NetworkInformation;
using System.Management;
using System.IO;

namespace EvaluateExe
{
	/// <summary>
	/// Summary description for Login.
	/// </summary>
	public class Login : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.TextBox txtPwd;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox cbRemember;
		private System.ComponentModel.BackgroundWorker backgroundWorker1;
		/// <summary>
		/// Holds the last user name. The per-grade subkeys under it (this path plus "sz" and the
		/// grade number) hold the saved userType that Login_Load reads.
		/// </summary>
		private const string registryPath = @"Software\Ixrotor\Evaluate";
		private string userName;
		private string userPwd;
		private bool Online=false;

		#region "form"
		/// <summary>
		/// Reused in turn for login info, student class info, unit info and teacher class info, so
		/// each query overwrites the previous result.
		/// </summary>
		private System.Data.DataSet ds;
		private NetHelper nethelp;
		private FileIO fileio;
		private DataLayer dl;
		private System.Windows.Forms.Label lblModify;
		private System.Windows.Forms.PictureBox picBoxQuit;
		private System.Windows.Forms.PictureBox picBoxReg;
		private System.Windows.Forms.PictureBox picBoxLogin;
		private System.Windows.Forms.Button btnLogin;
		private System.Windows.Forms.PictureBox picBoxGrade;
		private System.Windows.Forms.Label lblMessage;
		/// <summary>
		/// 1 = student, 2 = teacher, 3 = not fixed, in which case the radio buttons decide;
		/// Login_Load sets it from the registry.
		/// </summary>
		private int usertype;
		/// <summary>
		/// Grade read from grade.dat by ReadGradeNumber, defaulting to 1; it also picks the
		/// registry subkey and is copied into TeacherInfoSave.
		/// </summary>
		private int curGradeNum;
		#endregion
		/// <summary>
		/// 用户类型：1：学生；2：老师
		/// </summary>
		public int UserType
		{
			get
			{
				// Only when the type is not fixed (3) do the radio buttons count: radioButton1
				// gives 1, anything else gives 2. A fixed 1 or 2 is returned as stored; Login_Load
				// hides the radios in those cases.
				if (usertype == 3)
				{
					if (this.radioButton1.Checked)
					{
						return 1;
					}
					else
					{
						return 2;
					}
				}
				else
				{
					return usertype;
				}
			}
			set
			{
				usertype = value;
			}
		}

		private string logfilePath = Application.StartupPath + @"\logfiles.dat";
		/// <summary>
		/// 0：从学生进入；1：老师登录查看
		/// </summary>
		private int status = 0;


		private string studentMsg = "提示：\n学生在没有联网的情况下也可以使用本系统，但不能使用网络功能，\n可以点“保存到本机文件”将成绩导出到U盘，然后交给老师上传。";
		private string teacherMsg = "提示：\n本系统的统计、评分等网络功能，教师需要提供相关信息，\n取回用户名和密码之后方可正常使用。";
		private System.ComponentModel.IContainer components = null;
		#region "构造函数"
		public Login()
		{
			InitializeComponent();
			status = 0;
		}


		public Login(int argsStatus)
		{
			status = argsStatus;
			InitializeComponent();
		}
		#endregion
		/// <summary>
		/// 退出程序
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
			this.Dispose();
			//强制退出线程
			Application.Exit();
		}



		/// <summary>
		/// 开始登陆
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnLogin_Click(object sender, System.EventArgs e)
		{
			this.picBoxLogin.Image = EvaluateLocal.登录;
			// Both fields must be non-blank after trimming to go online; otherwise the
			// empty-credential handling below applies.
			if (txtUserName.Text.Trim() != "" && txtPwd.Text.Trim() != "")
			{
				Program.userStatus = 1;

				this.Cursor = Cursors.WaitCursor;
				userName = txtUserName.Text.Trim();
				userPwd = txtPwd.Text.Trim();
				nethelp = new NetHelper();

				#region "内网"
				// The ping runs asynchronously, so login continues in LoginSuccess once the ping
				// completes, and the wait cursor stays until then.
				nethelp.TestNetStatus(this.RenlenexURL, new PingCompletedEventHandler(LoginSuccess));
				#endregion
			}
			else
			{
				if (this.radioButton1.Visible == true)
				{
					if (this.radioButton1.Checked == true)
					{
						MessageBox.Show(this, "您的用户名或密码错误（为空）！", EvaluateLocal.productName);
						this.txtUserName.Focus();
						return;
					}
				}
				// A student, whether chosen by radio button or fixed by the registry, is refused.
				// A teacher may go on offline into the Teacher form, with a placeholder record of
				// id 0 and "t" as name and class.
				if (this.UserType == 1)
				{
					MessageBox.Show(this, "您的用户名或密码错误（为空）！", EvaluateLocal.productName);

					this.txtUserName.Focus();
				}
				else
				{
					DialogResult dr = MessageBox.Show(this, "您的用户名或密码错误（为空），是否继续登录?\r\n继续登录只能进入学习模块！", EvaluateLocal.productName,
						MessageBoxButtons.OKCancel);

					if (dr == DialogResult.OK)
					{
						WriteInfoIntoFile(2, 0, "t", "t");

						Program.userLoginName = "";
						Teacher fForm = new Teacher();
						fForm.Show();
						this.Hide();
					}
					else
					{
						this.txtUserName.Focus();
					}
				}
			}
		}


		private void LoginSuccess(object o, PingCompletedEventArgs e)
		{
			// A cancelled ping returns without restoring the cursor or opening any form.
			if (e.Cancelled)
			{						
				return;
			}
            // Set before the branch so the offline path also has the typed login name.
            Program.userLoginName=this.userName;
			if (e.Error != null)
			{
				OffLineDoing();
			}
			else
			{			
				try
				{
					// The name is saved before the server login, so it is remembered even if the
					// credentials are then rejected.
					RegistryKey regKey = Registry.CurrentUser.CreateSubKey(registryPath);
					regKey.SetValue("userName", userName);
					regKey.Close();
				}
				catch (Exception)
				{
					MessageBox.Show(this, "注册表操作错误", EvaluateLocal.productName);
				}
				// A timed-out reply counts as online just as a success does; any other status goes
				// to the offline path.
				if(e.Reply.Status==System.Net.NetworkInformation.IPStatus.Success || e.Reply.Status==System.Net.NetworkInformation.IPStatus.TimedOut)
				{
					EvaluateExe.Program.isOnline=true;
				FileIO fio = new FileIO();
				//从服务器返回信息，进行登录操作
				this.dl = new DataLayer();
				try
				{
					// The ticket returned by Login is kept in Program.ticketProtected and later
					// passed to GetTeacherClassInfo. A WebException from either call restores the
					// cursor and ends the login.
					EvaluateExe.Program.ticketProtected=dl.Login(userName, userPwd, UserType);
					ds = dl.GetLoginInfo(userName, userPwd, UserType);
				}
				catch(System.Net.WebException)
				{
					MessageBox.Show(this, "无法连接远程服务器，请稍后重试", EvaluateLocal.productName);
					this.Cursor = Cursors.Arrow;
					return;
				}

				this.Cursor = Cursors.Arrow;
				if (ds == null)
				{				
					MessageBox.Show(this, "错误!\n出现这种情况的原因有三种：\n1.用户名或密码错误；\n2.您选择的用户类型和您注册的用户类型不一致；\n3.无法连接远程服务器。", EvaluateLocal.productName);
				}
				else
				{
					if (UserType == 2)
					{
						// A teacher with no class rows still gets the Teacher form, but with a
						// blank login name and no login record written.
						if (ds.Tables[0].Rows.Count == 0)
						{
							MessageBox.Show(this, "通过查询，您还没有对应的班级，请登录金太阳网站(" + RenlenexURL + ")管理您的班级", EvaluateLocal.productName);
							Program.userLoginName = "";
							Teacher fForm = new Teacher();
							fForm.Show();
							this.Hide();
							return;
						}
					}

					// Columns 0, 1 and 4 and "schoolid" of the first row. The local userName here
					// hides the field of the same name.
					int userID = int.Parse(ds.Tables[0].Rows[0][0].ToString());
					string userName = ds.Tables[0].Rows[0][1].ToString();
					string className = ds.Tables[0].Rows[0][4].ToString();
					int schoolID=int.Parse(ds.Tables[0].Rows[0]["schoolid"].ToString());

                    
						#region "学生登录"
						if (UserType == 1)
						{
							WriteInfoIntoFile(1, userID, userName, className);
							//其他信息保存
								this.WriteStudentUnitInfo(userID);
							//判断学生是否有做光盘权限
							EvaluateDataSvr.EvaluateDataService svr = new EvaluateDataSvr.EvaluateDataService();
							ds = svr.GetStudentClassInfo(userID);
							// The grade is accepted only within ((number-1)*2, number*2]; for
							// example, number 3 accepts grades 5 and 6 and rejects 4 or 7.
							int curNumber = int.Parse(ds.Tables[0].Rows[0]["number"].ToString());
							string grade = fio.ReadFileByLineSymbol(Application.StartupPath + @"\grade.dat", "#grade");
							grade = fio.SubStringWithSymbol(grade, ":");
							int gradeNumber = int.Parse(grade);
							if (gradeNumber > (curNumber - 1) * 2 && gradeNumber <= curNumber * 2)
							{
								//杀掉play进程
								Process[] process = Process.GetProcesses();
								foreach (Process p in process)
								{
									if (p.ProcessName == "play")
									{
										p.Kill();
										continue;
									}
								}
								Process MyProcess;
								MyProcess = new Process();
								MyProcess.StartInfo.FileName = Application.StartupPath + @"\play.exe";
								MyProcess.StartInfo.Arguments = "args";
								MyProcess.Start();

								// Disposing closes the login window; the started play.exe runs as
								// its own process.
								this.Dispose();
							}
							else
							{
								DialogResult dr = MessageBox.Show(this, "您所做的光盘册数和您注册的年级不相符，\n请登录金太阳网站(" + RenlenexURL + ")修改您的年级。",
									EvaluateLocal.productName, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
								if (dr == DialogResult.Yes)
								{
									// Offers the address from the "#url" line of modiurl.dat; if
									// that file is missing, "Yes" does nothing further.
									if (File.Exists(Application.StartupPath + @"\modiurl.dat") == true)
									{
										string url = fio.ReadFileByLineSymbol(Application.StartupPath + @"\modiurl.dat", "#url");
										url = fio.SubStringWithSymbol(url, ":");
										Process.Start(url);
									}
								}
								this.Dispose();
							}
						}
						#endregion "学生登录"
						#region "老师登录"
						else
						{
							WriteInfoIntoFile(2, userID, userName, className);
							TeacherInfoSave tis = new TeacherInfoSave();
							tis.teacherid = userID;
							tis.teachername = userName;
							tis.grade = this.curGradeNum;
							tis.schoolid = schoolID;

							ds = null;

							ds = dl.GetTeacherClassInfo(userID, EvaluateExe.Program.ticketProtected);
							if (ds.Tables[0].Rows.Count > 0)
							{
								// Compares the typed password with the "subject" column of the
								// first class row; a match is treated as the initial password.
								if (this.txtPwd.Text.Trim() == ds.Tables[0].Rows[0]["subject"].ToString())
								{
									DialogResult dr = MessageBox.Show(this, "您现在使用的还是初始密码，是否马上修改？", EvaluateLocal.productName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
									if (dr == DialogResult.Yes)
									{
										if (File.Exists(Application.StartupPath + @"\modiurl.dat") == true)
										{
											string url = fio.ReadFileByLineSymbol(Application.StartupPath + @"\modiurl.dat", "#url");
											url = fio.SubStringWithSymbol(url, ":");
											Process.Start(url);
										}
									}
								}
							}
							ds = null;
							Program.userId = userID;
							// With status 0 a new Teacher form opens; otherwise the login form is
							// just hidden.
							if (status == 0)
							{
								Teacher fform = new Teacher();
								fform.Show();
							}
							this.Hide();			//进入老师整班界面
						}
						#endregion //"老师登录"
					}
				}
				else
				{
					OffLineDoing();
				}
			}
		}

		/// <summary>
		/// Offline login: a student gets a record with id 0 and the user name used as class name,
		/// then play.exe; a teacher gets the Teacher form.
		/// </summary>
		private void OffLineDoing()
		{
			if (this.UserType == 1)
			{
				//杀掉play进程
				Process[] process = Process.GetProcesses();
				foreach (Process p in process)
				{
					if (p.ProcessName == "play")
					{
						p.Kill();
						continue;
					}
				}
				WriteInfoIntoFile(1, 0, userName, userName);
				Process MyProcess;
				MyProcess = new Process();
				MyProcess.StartInfo.FileName = Application.StartupPath + @"\play.exe";
				MyProcess.StartInfo.Arguments = "args";
				MyProcess.Start();
				this.Dispose();
			}
			else
			{
				WriteInfoIntoFile(2, 0, userName, userName);

				Teacher fform = new Teacher();
				fform.Show();
				this.Hide();			//进入老师整班界面
			}
		}

		/// <summary>
		/// 检查连接状态
		/// </summary>
		/// <returns></returns>
		public bool isOnline
		{
			get
			{
				return Online;
			}
			set
			{
				Online = value;
			}
		}

		/// <summary>
		/// 检测程序，初始化操作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Login_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Must run first because the registry subkey name is built from curGradeNum; grade
				// 7, for example, selects the "sz7" subkey.
				ReadGradeNumber();

				lblMessage.Text = studentMsg;
				string renlenexCommSzN = @"Software\Ixrotor\Evaluate\sz" + this.curGradeNum.ToString();
				RegistryKey rkHKCU = Microsoft.Win32.Registry.CurrentUser;
				RegistryKey registryKey = rkHKCU.OpenSubKey(registryPath, true);
				RegistryKey registryKeyN = rkHKCU.OpenSubKey(renlenexCommSzN, true);
				if (registryKey != null)
				{
					this.txtUserName.Text = registryKey.GetValue("userName", "").ToString();
					registryKey.Close();
				}
				// Defaults to 3 when the subkey is missing. Any exception in this block is
				// swallowed, so a failure leaves the fields and controls as they were.
				usertype = 3;
				if (registryKeyN != null)
				{
					usertype = int.Parse(registryKeyN.GetValue("userType", 3).ToString());
					registryKeyN.Close();
					if (usertype == 1)
					{
						this.picBoxReg.Visible = true;
						this.radioButton1.Visible = false;
						this.radioButton2.Visible = false;
						lblMessage.Text = studentMsg;
					}
					else if (usertype == 2)
					{
						this.picBoxReg.Visible = false;
						this.radioButton1.Visible = false;
						this.radioButton2.Visible = false;
						lblMessage.Text = teacherMsg;
					}
					else if (usertype == 3)
					{
						this.picBoxReg.Visible = true;
						this.radioButton1.Visible = true;
						this.radioButton2.Visible = true;
						lblMessage.Text = studentMsg;
					}
				}
			}
			catch (Exception)
			{
			}
			this.AcceptButton = this.btnLogin;
			// Both stay disabled until InitData finds the disc.
			this.picBoxLogin.Enabled = false;
			this.picBoxReg.Enabled = false;
			Form.CheckForIllegalCrossThreadCalls = false;
			//光盘检查在窗体显示之后、在窗体自己的线程上进行
			this.BeginInvoke(new MethodInvoker(this.InitData));
		}

		/// <summary>
		/// 检查光驱中是否有正版光盘
		/// </summary>
		private int CheckCDROM()
		{
			string dir = "";				//如果找到，保存盘符:
			int flag = 0;					//存储是否找到光盘的信号
			try
			{
			SelectQuery selectQuery = new SelectQuery("Select   *   From   Win32_LogicalDisk");

			ManagementObjectSearcher searcher = new ManagementObjectSearcher(selectQuery);
			foreach (ManagementObject disk in searcher.Get())
			{
				// In Win32_LogicalDisk, drive type 5 is a compact disc. The method returns 1 at
				// the first such drive with the marker file at its root.
				if (int.Parse(disk["drivetype"].ToString()) == 5)
				{
					dir = disk["name"].ToString();
					dir = dir + @"\ixrotor.log";
					if (File.Exists(@dir) == true)
					{
						flag = 1;
						break;
					}
				}
				Console.WriteLine(disk["name"]);
			}
			}
			catch (Exception)
			{
				//无法查询驱动器时，视为没有找到正版光盘
				flag = 0;
			}
			return flag;
		}

		private void ReadGradeNumber()
		{
			// Keeps 1 when grade.dat is missing. A non-numeric value makes int.Parse throw; a
			// number outside 1–12 shows the grade-1 image but keeps its own value.
			curGradeNum = 1;
			FileIO f = new FileIO();
			if (File.Exists(Application.StartupPath + @"\grade.dat") == true)
			{
				string grade = f.ReadFileByLineSymbol(Application.StartupPath + @"\grade.dat", "#grade");
				grade = f.SubStringWithSymbol(grade, ":");
				curGradeNum = int.Parse(grade);

				f = null;
				switch (curGradeNum)
				{
					case 1:
						this.picBoxGrade.Image = EvaluateLocal.lgrade01;
						break;
					case 2:
						this.picBoxGrade.Image = EvaluateLocal.lgrade02;
						break;
					case 3:
						this.picBoxGrade.Image = EvaluateLocal.lgrade03;
						break;
					case 4:
						this.picBoxGrade.Image = EvaluateLocal.lgrade04;
						break;
					case 5:
						this.picBoxGrade.Image = EvaluateLocal.lgrade05;
						break;
					case 6:
						this.picBoxGrade.Image = EvaluateLocal.lgrade06;
						break;
					case 7:
						this.picBoxGrade.Image = EvaluateLocal.lgrade07;
						break;
					case 8:
						this.picBoxGrade.Image = EvaluateLocal.lgrade08;
						break;
					case 9:
						this.picBoxGrade.Image = EvaluateLocal.lgrade09;
						break;
					case 10:
						this.picBoxGrade.Image = EvaluateLocal.lgrade10;
						break;
					case 11:
						this.picBoxGrade.Image = EvaluateLocal.lgrade11;
						break;
					case 12:
						this.picBoxGrade.Image = EvaluateLocal.lgrade12;
						break;
					default:
						this.picBoxGrade.Image = EvaluateLocal.lgrade01;
						break;
				}
			}
		}

		/// <summary>
		/// 初始化数据线程
		/// </summary>
		private void InitData()
		{
			if (status != 0)
			{
				this.picBoxReg.Visible = false;
			}
			//如果没有插光盘，则退出
			if (this.CheckCDROM() == 0)
			{
				// Without the disc the program exits after the message, and login never becomes
				// enabled.
				DialogResult dr = MessageBox.Show(this, "请将正版光盘放入光驱。", EvaluateLocal.productName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				this.Dispose();
				Application.Exit();
			}
			else
			{
				try
				{
					// Clears zipFile on a new StudentInfoSave; any failure is ignored.
					StudentInfoSave sis = new StudentInfoSave();
					sis.zipFile = string.Empty;
				}
				catch
				{ }
				this.picBoxLogin.Enabled = true;
				this.picBoxReg.Enabled = true;
			}
		}

		/// <summary>
		/// 注册功能
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnReg_Click(object sender, System.EventArgs e)
		{
			Reg fReg = new Reg();
			DialogResult dr = fReg.ShowDialog();//打开注册窗体
		}




		#region "将文件写到制定位置"
		/// <summary>
		/// 将学生个人单元信息写到stuunit.dat中
		/// </summary>
		/// <param name="userID"></param>
		/// <returns></returns>
		private bool WriteStudentUnitInfo(int userID)
		{
			// Fetches the student's unit list as bytes, turns it into a DataSet, and writes one
			// gb2312 line per row to stuunit.dat. Returns false on an empty result or any
			// exception.
			bool flag = false;
			byte[] buffer;
			string ret = "";
			string filePath = Application.StartupPath + @"\stuunit.dat";
			try
			{
				EvaluateExe.UnitInfoSvr.UnitInfo unitinfo = new EvaluateExe.UnitInfoSvr.UnitInfo();
				buffer = unitinfo.GetUnitInfoListByStudentId(userID);
				this.dl = new EvaluateExe.DataLayer();

				this.ds = this.dl.RetrieveDataSet(buffer);
				if (this.ds == null || this.ds.Tables[0].Rows.Count == 0)
				{
					return false;
				}
				for (int i = 0; i < this.ds.Tables[0].Rows.Count; i++)
				{
					string lecture = this.ds.Tables[0].Rows[i]["evaluate"].ToString();
					string filepath = this.ds.Tables[0].Rows[i]["filepath"].ToString();
					int j = filepath.LastIndexOf(@"\");
					int k = filepath.LastIndexOf(".");
					filepath = filepath.Substring(j + 1, k - j - 1);
					ret = ret + lecture;
					ret = ret + "+" + filepath;
					ret = ret + "\r\n";
				}
				FileIO file = new FileIO();
				byte[] b = Encoding.GetEncoding("gb2312").GetBytes(ret);

				file.WriteFile(filePath, b);
				file = null;

				flag = true;
			}
			catch
			{ }
			return flag;
		}




		/// <summary>
		/// 将登陆信息写到文件
		/// </summary>
		/// <param name="type">用户类型：1：学生；2：教师</param>
		/// <param name="id">用户ID</param>
		/// <param name="name">用户名</param>
		/// <param name="className">班级名</param>
		private void WriteInfoIntoFile(int type, int id, string name, string className)
		{
			try
			{
				// Builds "#key:value" lines joined by CRLF, with no CRLF after the final
				// "#version:1", encodes them as gb2312 and writes them to logfiles.dat; errors are
				// ignored.
				string sz = "";
				FileIO fio = new FileIO();
				sz = sz + "#type:" + type.ToString();
				sz = sz + "\r\n";
				sz = sz + "#id:" + id.ToString();
				sz = sz + "\r\n";
				sz = sz + "#name:" + name;
				sz = sz + "\r\n";
				sz = sz + "#classname:" + className;
				sz = sz + "\r\n";
				sz = sz + "#logdate:" + System.DateTime.Now.ToString();
				sz = sz + "\r\n";
				sz = sz + "#version:1";
				byte[] b = Encoding.GetEncoding("gb2312").GetBytes(sz);
				fio.WriteFile(logfilePath, b);
			}
			catch { }
		}
		#endregion

		private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			this.InitData();
		}

		private void lblModify_MouseEnter(object sender, System.EventArgs e)
		{
			// Semi-transparent orange-red on hover; MouseLeave restores blue.
			System.Drawing.Color mycolor = Color.FromArgb(100, 255, 60, 0);
			this.lblModify.ForeColor = mycolor;
		}

		private void lblModify_MouseLeave(object sender, System.EventArgs e)
		{
			this.lblModify.ForeColor = Color.Blue;
		}

		private void picBoxLogin_MouseEnter(object sender, System.EventArgs e)
		{
			this.picBoxLogin.Image = EvaluateLocal.登录h;
		}

		private void picBoxLogin_MouseLeave(object sender, System.EventArgs e)
		{
			this.picBoxLogin.Image = EvaluateLocal.登录;
		}

		private void picBoxQuit_MouseEnter(object sender, System.EventArgs e)
		{
			this.picBoxQuit.Image = EvaluateLocal.quitMainh;
		}

		private void picBoxQuit_MouseLeave(object sender, System.EventArgs e)
		{
			this.picBoxQuit.Image = EvaluateLocal.quitMain;
		}

		private void picBoxReg_MouseEnter(object sender, System.EventArgs e)
		{
			this.picBoxReg.Image = EvaluateLocal.注册h;
		}

		private void picBoxReg_MouseLeave(object sender, System.EventArgs e)
		{
			this.picBoxReg.Image = EvaluateLocal.注册;
		}

		/// <summary>
		/// Both radio buttons use this handler, and the state is always read from radioButton1.
		/// </summary>
		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.radioButton1.Checked == true)
			{
				this.picBoxReg.Visible = true;
				lblMessage.Text = studentMsg;
			}
			else
			{
				this.picBoxReg.Visible = false;
				lblMessage.Text = teacherMsg;
			}
		}


		private string RenlenexURL
		{
			get
			{
				fileio = new FileIO();
				if (File.Exists(Application.StartupPath + @"\modiurl.dat") == true)
				{
					string result = fileio.ReadFileByLineSymbol(Application.StartupPath + @"\modiurl.dat", "#url");
					result = fileio.SubStringWithSymbol(result, ":");
					if (result.IndexOf("http://") >= 0)
					{
						result = result.Substring(7);
						if (result.IndexOf(":") > 0)
						{
							result = result.Substring(0, result.IndexOf(":"));
							return result;
						}
						else
						{
							int slash = result.IndexOf("/");
							if (slash >= 0)
							{
								result = result.Substring(0, slash);
							}
							return result;
						}
					}
				}
				return "mail.ixrotor.example";
			}
		}

		#region 以下都是自动生成的代码
		/// <summary>
		/// Disposes the designer's component container when called from Dispose().
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// 清理所有正在使用的资源。
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: both radio buttons share one CheckedChanged handler; the picture boxes'
		/// Click events go to the login, register and exit handlers; and cbRemember and lblModify
		/// start hidden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Login));
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.txtPwd = new System.Windows.Forms.TextBox();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.cbRemember = new System.Windows.Forms.CheckBox();
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.lblModify = new System.Windows.Forms.Label();
			this.picBoxQuit = new System.Windows.Forms.PictureBox();
			this.picBoxReg = new System.Windows.Forms.PictureBox();
			this.picBoxLogin = new System.Windows.Forms.PictureBox();
			this.btnLogin = new System.Windows.Forms.Button();
			this.picBoxGrade = new System.Windows.Forms.PictureBox();
			this.lblMessage = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.picBoxQuit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picBoxReg)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picBoxLogin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picBoxGrade)).BeginInit();
			this.SuspendLayout();
			// 
			// txtUserName
			// 
			this.txtUserName.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.txtUserName.Location = new System.Drawing.Point(111, 112);
			this.txtUserName.MaxLength = 100;
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new System.Drawing.Size(140, 21);
			this.txtUserName.TabIndex = 0;
			// 
			// txtPwd
			// 
			this.txtPwd.Location = new System.Drawing.Point(111, 144);
			this.txtPwd.MaxLength = 100;
			this.txtPwd.Name = "txtPwd";
			this.txtPwd.Size = new System.Drawing.Size(140, 21);
			this.txtPwd.TabIndex = 1;
			this.txtPwd.UseSystemPasswordChar = true;
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.BackColor = System.Drawing.Color.Transparent;
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(111, 176);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(47, 16);
			this.radioButton1.TabIndex = 3;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "学生";
			this.radioButton1.UseVisualStyleBackColor = false;
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// radioButton2
			// 
			this.radioButton2.AutoSize = true;
			this.radioButton2.BackColor = System.Drawing.Color.Transparent;
			this.radioButton2.ForeColor = System.Drawing.Color.Black;
			this.radioButton2.Location = new System.Drawing.Point(165, 176);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(47, 16);
			this.radioButton2.TabIndex = 5;
			this.radioButton2.Text = "老师";
			this.radioButton2.UseVisualStyleBackColor = false;
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(57, 118);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(53, 12);
			this.label1.TabIndex = 9;
			this.label1.Text = "用户名：";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(57, 151);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(53, 12);
			this.label2.TabIndex = 9;
			this.label2.Text = "密  码：";
			// 
			// cbRemember
			// 
			this.cbRemember.AutoSize = true;
			this.cbRemember.BackColor = System.Drawing.Color.Transparent;
			this.cbRemember.Location = new System.Drawing.Point(219, 176);
			this.cbRemember.Name = "cbRemember";
			this.cbRemember.Size = new System.Drawing.Size(96, 16);
			this.cbRemember.TabIndex = 10;
			this.cbRemember.Text = "记住我的密码";
			this.cbRemember.UseVisualStyleBackColor = false;
			this.cbRemember.Visible = false;
			// 
			// backgroundWorker1
			// 
			this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
			// 
			// lblModify
			// 
			this.lblModify.AutoSize = true;
			this.lblModify.BackColor = System.Drawing.Color.Transparent;
			this.lblModify.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblModify.ForeColor = System.Drawing.Color.Blue;
			this.lblModify.Location = new System.Drawing.Point(257, 117);
			this.lblModify.Name = "lblModify";
			this.lblModify.Size = new System.Drawing.Size(77, 12);
			this.lblModify.TabIndex = 12;
			this.lblModify.Text = "修改个人资料";
			this.lblModify.Visible = false;
			this.lblModify.MouseLeave += new System.EventHandler(this.lblModify_MouseLeave);
			this.lblModify.MouseEnter += new System.EventHandler(this.lblModify_MouseEnter);
			// 
			// picBoxQuit
			// 
			this.picBoxQuit.BackColor = System.Drawing.Color.Transparent;
			this.picBoxQuit.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picBoxQuit.Image = EvaluateLocal.quitMain;
			this.picBoxQuit.Location = new System.Drawing.Point(225, 205);
			this.picBoxQuit.Name = "picBoxQuit";
			this.picBoxQuit.Size = new System.Drawing.Size(72, 24);
			this.picBoxQuit.TabIndex = 13;
			this.picBoxQuit.TabStop = false;
			this.picBoxQuit.MouseLeave += new System.EventHandler(this.picBoxQuit_MouseLeave);
			this.picBoxQuit.Click += new System.EventHandler(this.btnExit_Click);
			this.picBoxQuit.MouseEnter += new System.EventHandler(this.picBoxQuit_MouseEnter);
			// 
			// picBoxReg
			// 
			this.picBoxReg.BackColor = System.Drawing.Color.Transparent;
			this.picBoxReg.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picBoxReg.Image = EvaluateLocal.注册;
			this.picBoxReg.Location = new System.Drawing.Point(36, 205);
			this.picBoxReg.Name = "picBoxReg";
			this.picBoxReg.Size = new System.Drawing.Size(72, 24);
			this.picBoxReg.TabIndex = 13;
			this.picBoxReg.TabStop = false;
			this.picBoxReg.MouseLeave += new System.EventHandler(this.picBoxReg_MouseLeave);
			this.picBoxReg.Click += new System.EventHandler(this.btnReg_Click);
			this.picBoxReg.MouseEnter += new System.EventHandler(this.picBoxReg_MouseEnter);
			// 
			// picBoxLogin
			// 
			this.picBoxLogin.BackColor = System.Drawing.Color.Transparent;
			this.picBoxLogin.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picBoxLogin.Image = EvaluateLocal.登录;
			this.picBoxLogin.Location = new System.Drawing.Point(130, 205);
			this.picBoxLogin.Name = "picBoxLogin";
			this.picBoxLogin.Size = new System.Drawing.Size(72, 24);
			this.picBoxLogin.TabIndex = 13;
			this.picBoxLogin.TabStop = false;
			this.picBoxLogin.MouseLeave += new System.EventHandler(this.picBoxLogin_MouseLeave);
			this.picBoxLogin.Click += new System.EventHandler(this.btnLogin_Click);
			this.picBoxLogin.MouseEnter += new System.EventHandler(this.picBoxLogin_MouseEnter);
			// 
			// btnLogin
			// 
			this.btnLogin.BackColor = System.Drawing.Color.Transparent;
			this.btnLogin.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnLogin.FlatAppearance.BorderSize = 0;
			this.btnLogin.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnLogin.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnLogin.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnLogin.Image = EvaluateLocal.登录;
			this.btnLogin.Location = new System.Drawing.Point(469, 260);
			this.btnLogin.Name = "btnLogin";
			this.btnLogin.Size = new System.Drawing.Size(75, 20);
			this.btnLogin.TabIndex = 8;
			this.btnLogin.UseCompatibleTextRendering = true;
			this.btnLogin.UseVisualStyleBackColor = false;
			this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
			// 
			// picBoxGrade
			// 
			this.picBoxGrade.BackColor = System.Drawing.Color.Transparent;
			this.picBoxGrade.Image = EvaluateLocal.lgrade01;
			this.picBoxGrade.Location = new System.Drawing.Point(377, 59);
			this.picBoxGrade.Name = "picBoxGrade";
			this.picBoxGrade.Size = new System.Drawing.Size(91, 39);
			this.picBoxGrade.TabIndex = 14;
			this.picBoxGrade.TabStop = false;
			// 
			// lblMessage
			// 
			this.lblMessage.AutoSize = true;
			this.lblMessage.BackColor = System.Drawing.Color.Transparent;
			this.lblMessage.ForeColor = System.Drawing.Color.Maroon;
			this.lblMessage.Location = new System.Drawing.Point(55, 246);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(0, 12);
			this.lblMessage.TabIndex = 9;
			// 
			// Login
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(461, 292);
			this.Controls.Add(this.picBoxGrade);
			this.Controls.Add(this.picBoxLogin);
			this.Controls.Add(this.picBoxReg);
			this.Controls.Add(this.picBoxQuit);
			this.Controls.Add(this.lblModify);
			this.Controls.Add(this.cbRemember);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnLogin);
			this.Controls.Add(this.radioButton2);
			this.Controls.Add(this.radioButton1);
			this.Controls.Add(this.txtPwd);
			this.Controls.Add(this.txtUserName);
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "Login";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "评价系统-登录";
			this.Load += new System.EventHandler(this.Login_Load);
			((System.ComponentModel.ISupportInitialize)(this.picBoxQuit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picBoxReg)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picBoxLogin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picBoxGrade)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
