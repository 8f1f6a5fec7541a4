/*
 * Implements a borderless WinForms dialog that gathers a student's login, personal, school and
 * password-protection details and sends them to the EvaluateDataService web service. On load every
 * input is disabled, and InitData pings the host taken from RenlenexURL. ReadyRegister, the ping
 * callback, fills the province, city, area, school, grade and class lists, and only after that
 * does it enable the inputs. The location lists cascade through SelectedIndexChanged handlers;
 * each handler creates a fresh service proxy and rebinds the next combo box, and classes are
 * filtered by the chosen grade. btnFinishReg_Click checks the fields in a fixed order, asks for
 * confirmation and calls AddStudentInfo; ds, dataSrv, returnCount and fileio are scratch fields
 * reused by whichever method runs.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace EvaluateExe
{
	/// <summary>
	/// Reg 的摘要说明。
	/// </summary>
	public class Reg : System.Windows.Forms.Form
	{
		/// <summary>
		/// Scratch DataSet, overwritten by each service call and set to null once its first table
		/// is bound.
		/// </summary>
		private System.Data.DataSet ds;
		/// <summary>
		/// Web service proxy, recreated before nearly every call and sometimes set to null right
		/// after.
		/// </summary>
		private EvaluateExe.EvaluateDataSvr.EvaluateDataService dataSrv;
		/// <summary>
		/// Holds in turn the result of CheckUserNameExists, of CheckPassword, and the value
		/// returned by AddStudentInfo.
		/// </summary>
		private int returnCount;
        /// <summary>
        /// Set in ReadyRegister: true when status is 0. When it is false, btnFinishReg_Click copies
        /// the returned id into StudentInfoSave and Program.offLineStudentId.
        /// </summary>
        private bool isStudent = false;
        /// <summary>
        /// 登录人姓名
        /// </summary>
        private string studentName;
        private FileIO fileio;
        NetHelper nethelp = null;
        /// <summary>
        /// All classes of the current school before filtering by grade;
        /// cbBoxGrade_SelectedIndexChanged reloads it on each grade change.
        /// </summary>
        DataTable classTable;
        int gradeID;
        DataRow[] rows;

        private System.Windows.Forms.TextBox txtTruename;
        private System.Windows.Forms.TextBox txtPwdsecond;
        private System.Windows.Forms.TextBox txtPwdfirst;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cbBoxArea;
        private System.Windows.Forms.ComboBox cbBoxCity;
        private System.Windows.Forms.ComboBox cbBoxPro;
        private System.Windows.Forms.Label lbltitlemsg;
        private System.Windows.Forms.ComboBox cbBoxClass;
        private System.Windows.Forms.ComboBox cbBoxSchool;
        private System.Windows.Forms.ComboBox cbBoxGrade;
        private System.Windows.Forms.ComboBox cbBoxSex;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.TextBox txtUsername;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtAnswer;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.ComboBox cbBoxQues;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Label lblmsg;
        private System.Windows.Forms.PictureBox picBoxCancel;
        private System.Windows.Forms.PictureBox picBoxFinish;
        private System.Windows.Forms.LinkLabel linkLabel1;

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Leaves status at 0, so the form opens in registration mode.
		/// </summary>
		public Reg()
		{
			InitializeComponent();
		}
        /// <summary>
        /// 
        /// <param name="userStatus">用户注册状态</param></summary>
        /// <param name="userStatus"><para>userStatus=0 标识学生注册。</para><para>userStatus=1 表示学生修改基本资料</para></param>
        public Reg(int userStatus)
        {
            // Only ReadyRegister reads status, after the ping completes, so assigning it before or
            // after InitializeComponent makes no difference.
            status = userStatus;
            InitializeComponent();

        }
        /// <summary>
        /// 0 registers a new student; any other value edits existing details.
        /// </summary>
        int status = 0;
		private void Reg_Load(object sender, System.EventArgs e)
		{
			cbBoxArea.Enabled = false;
			cbBoxCity.Enabled = false;
			cbBoxClass.Enabled = false;
			cbBoxGrade.Enabled = false;
			cbBoxPro.Enabled = false;
			cbBoxQues.Enabled = false;
			cbBoxSchool.Enabled = false;
			txtUsername.Enabled = false;
			txtPwdfirst.Enabled = false;
			txtPwdsecond.Enabled = false;
			txtTruename.Enabled = false;
			txtAnswer.Enabled = false;
			cbBoxSex.Enabled = false;
			dateTimePicker1.Enabled = false;
			cbBoxQues.Enabled = false;
			picBoxFinish.Enabled = false;
            // The Finish picture keeps this image, and stays disabled, until ReadyRegister
            // succeeds; the mouse handlers then switch between the normal and hover images.
            picBoxFinish.Image = EvaluateLocal.完成h1;
            // InitData runs here, on the form's own thread, and starts the ping, whose callback
            // ReadyRegister comes back on this thread too. Every control is disabled first, so
            // nothing can be edited until ReadyRegister enables the fields.
            System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false; 
			InitData();

		}
        /// <summary>
        /// Runs once, when the ping started by InitData completes; cancellation, an error or any
        /// other reply status leaves every input disabled with only a message shown.
        /// </summary>
        private void ReadyRegister(object sender, System.Net.NetworkInformation.PingCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                lblmsg.Text="网络不通，不能注册。";
                return;
            }
            if (e.Error != null)
            {
                lblmsg.Text = "网络不通，不能注册。";
                return;
            }
            // A timed-out reply counts as reachable, so registration continues even when the ping
            // itself gets no answer.
            if (e.Reply.Status == System.Net.NetworkInformation.IPStatus.Success || e.Reply.Status == System.Net.NetworkInformation.IPStatus.TimedOut)
            {

                StudentInfoSave data = new StudentInfoSave();
                if (status == 0)//表示注册学生帐户
                    isStudent = true;
                else//修改基本信息
                {
                    isStudent = false;
                    fileio = new FileIO();
                    // Edit mode takes the name from the "#name" line of record.txt in the
                    // data.zipFile folder; SubStringWithSymbol then keeps part of that line, split
                    // at ':'.
                    studentName = fileio.ReadFileByLineSymbol(data.zipFile + "record.txt", "#name");
                    studentName = fileio.SubStringWithSymbol(studentName, ":");
                    fileio = null;

                    // The same name goes into both boxes, but txtUsername is cleared again near
                    // the end of this method, so only txtTruename keeps it.
                    txtUsername.Text = studentName;
                    txtTruename.Text = studentName;//真实姓名对应编程中的studentName 学生姓名
               }
                dataSrv = new EvaluateExe.EvaluateDataSvr.EvaluateDataService();
                string[] questions;
                int areaid;
                try
                {
                    // Province, city and area are preset to fixed ids. Setting SelectedValue can
                    // also raise the matching SelectedIndexChanged handler, so each list below may
                    // be loaded twice.
                    ds = dataSrv.GetProvinceNameList();
                    cbBoxPro.DataSource = ds.Tables[0];
                    cbBoxPro.DisplayMember = "provincename";
                    cbBoxPro.ValueMember = "id";

                    ds = null;

                    cbBoxPro.SelectedValue = 19;

                   
                    ds = dataSrv.GetCitysByProvinceId(19);
                    cbBoxCity.DataSource = ds.Tables[0];
                    cbBoxCity.DisplayMember = "cityname";
                    cbBoxCity.ValueMember = "id";

                    ds = null;

                    cbBoxCity.SelectedValue = 202;
                    
                    ds = dataSrv.GetAreaByCityId(202);
                }
                catch (Exception)
                {
                    MessageBox.Show(this, "无法连接到远程服务器\n", EvaluateLocal.productName);

                    this.Close();
                    this.Dispose(true);
                    return;
                }
                try
                {
                    cbBoxArea.DataSource = ds.Tables[0];
                    cbBoxArea.DisplayMember = "areaname";
                    cbBoxArea.ValueMember = "id";

                    ds = null;

                    // Six fixed password-protection questions; one is picked at random below, and
                    // because cbBoxQues is not a drop-down list the user may type their own
                    // instead.
                    questions = new string[] { "你最喜欢上什么课？", "你最喜欢看什么书？", "你们班长是谁？", "你生日时爸妈会送什么？", "你最喜欢吃什么？", "你最喜欢什么颜色？" };
                    System.Random rnd = new Random();

                    cbBoxArea.SelectedValue = 1956;

                   // The area id is read back from the combo box. If the preset id is not in the
                   // list, SelectedValue is null, the parse throws, and the catch below handles
                   // it.
                   areaid = int.Parse(cbBoxArea.SelectedValue.ToString());
                    LoadSchoolInfo(areaid);

                    // The same variable now holds the school id, which is what LoadGradeInfo and
                    // LoadClassInfo expect.
                    areaid = int.Parse(cbBoxSchool.SelectedValue.ToString());
                    LoadGradeInfo(areaid);

                    LoadClassInfo(areaid);
                    cbBoxQues.DataSource = questions;
                    // Next(6) returns 0 to 5, so the chosen index always falls within the
                    // questions array.
                    cbBoxQues.SelectedIndex = rnd.Next(questions.Length);
                    // Index 2 selects the third grade row, which raises
                    // cbBoxGrade_SelectedIndexChanged and narrows the class list to that grade. A
                    // school with fewer than three grades throws here.
                    cbBoxGrade.SelectedIndex = 2;
                }
                catch (Exception ex)
                {
                    // Unlike the first catch, this one keeps the form open, and the enabling code
                    // below still runs, so the user can choose another area.
                    MessageBox.Show(this, "无法连接到服务器\n" + ex.Message, EvaluateLocal.productName);
                }

                txtUsername.Enabled = true;
                txtPwdfirst.Enabled = true;
                txtPwdsecond.Enabled = true;
                txtTruename.Enabled = true;
                // Province and city stay locked to the preset values; only area and the lists
                // below it can be changed.
                cbBoxPro.Enabled = false;
                cbBoxCity.Enabled = false;
                cbBoxArea.Enabled = true;
                cbBoxClass.Enabled = true;
                cbBoxGrade.Enabled = true;
                cbBoxQues.Enabled = true;
                cbBoxSchool.Enabled = true;
                txtAnswer.Enabled = true;
                cbBoxSex.Enabled = true;
                dateTimePicker1.Enabled = true;
                cbBoxQues.Enabled = true;
                cbBoxSex.SelectedIndex = 0;
                lblmsg.Text = "";
                picBoxFinish.Enabled = true;
                picBoxFinish.Image = EvaluateLocal.完成;
                txtUsername.Text = "";
                txtUsername.Focus();
            }
            else//不通
                this.lblmsg.Text = "网络不通";
        }
        /// <summary>
        /// 判断网络状态
        /// </summary>
        private void InitData()
        {
            // RenlenexURL rereads modiurl.dat on each access, so the link text and the ping target
            // come from two separate reads of the file.
            linkLabel1.Text = "金太阳网站("+RenlenexURL + ")";
            nethelp = new NetHelper();

            // ReadyRegister is passed as the completion callback; nothing in the form is enabled
            // until it runs.
            nethelp.TestNetStatus(RenlenexURL, ReadyRegister);
        }

		/// <summary>
		/// Binds the schools of one area and, when there are any, selects the first so that its
		/// grades load through cbBoxSchool_SelectedIndexChanged.
		/// </summary>
		private void LoadSchoolInfo(int areaid)
		{
			dataSrv=new EvaluateExe.EvaluateDataSvr.EvaluateDataService();

            ds = dataSrv.SearchSchoolInfo(areaid);

			cbBoxSchool.DataSource = ds.Tables[0];
			cbBoxSchool.DisplayMember = "name";
			cbBoxSchool.ValueMember = "id";
			ds=null;

			if (cbBoxSchool.Items.Count>0)
			{
				cbBoxSchool.SelectedIndex = 0;
			}
			else 
			{
				// When the area has no schools, the grade and class lists are emptied;
				// btnFinishReg_Click then stops at the empty class check.
				cbBoxGrade.DataSource = null;
				cbBoxGrade.Items.Clear();

				cbBoxClass.DataSource = null;
				cbBoxClass.Items.Clear();
			}
		}

		/// <summary>
		/// Rebinds only the grade list. The class list is narrowed later, when the grade selection
		/// changes.
		/// </summary>
		private void LoadGradeInfo(int schoolid)
		{
			dataSrv=new EvaluateExe.EvaluateDataSvr.EvaluateDataService();

			ds = dataSrv.GetGradesBySchollId(schoolid);
			cbBoxGrade.DataSource = ds.Tables[0];
			cbBoxGrade.DisplayMember = "name";
			cbBoxGrade.ValueMember = "id";

			ds=null;
		}

		private void LoadClassInfo(int schoolid)
		{
			dataSrv=new EvaluateExe.EvaluateDataSvr.EvaluateDataService();

			ds = dataSrv.GetClassInfoBySchollId(schoolid);
			cbBoxClass.DataSource = ds.Tables[0];
            // Keeps the unfiltered table so it can be filtered by grade later.
            classTable = ds.Tables[0];
			cbBoxClass.DisplayMember = "name";
			cbBoxClass.ValueMember = "id";

			ds=null;
		}


		private void cbBoxPro_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// If SelectedValue is not yet a number, for example while the DataSource is being
				// set, the parse throws and the empty catch leaves the city list unchanged.
				int proid = int.Parse(this.cbBoxPro.SelectedValue.ToString());
				dataSrv=new EvaluateExe.EvaluateDataSvr.EvaluateDataService();

				ds=dataSrv.GetCitysByProvinceId(proid);
				cbBoxCity.DataSource=ds.Tables[0];
				cbBoxCity.DisplayMember="cityname";
				cbBoxCity.ValueMember="id";
			}
			catch
			{
			}
		}

		private void cbBoxCity_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				int cityid = int.Parse(this.cbBoxCity.SelectedValue.ToString());
				dataSrv=new EvaluateExe.EvaluateDataSvr.EvaluateDataService();
				ds=dataSrv.GetAreaByCityId(cityid);
				cbBoxArea.DataSource=ds.Tables[0];
				cbBoxArea.DisplayMember="areaname";
				cbBoxArea.ValueMember="id";
			}
			catch
			{
			}
		}

		private void cbBoxArea_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Any failure, including an empty area list, clears the school, grade and class
				// bindings instead of keeping the old ones.
				int areaid = int.Parse(this.cbBoxArea.SelectedValue.ToString());
				LoadSchoolInfo(areaid);
			}
			catch(Exception)
			{
				// No school list of another area stays to be submitted with this one.
				cbBoxSchool.DataSource = null;
				cbBoxGrade.DataSource = null;
				cbBoxClass.DataSource = null;
			}
		}

		/// <summary>
		/// Last school id read from cbBoxSchool; both the school and grade handlers refresh it
		/// before use.
		/// </summary>
		int Schoolid;

		private void cbBoxSchool_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				Schoolid = int.Parse(cbBoxSchool.SelectedValue.ToString());
				LoadGradeInfo(Schoolid);
			}
			catch(Exception)
			{
			}
		}


		private void cbBoxGrade_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
                // The design-time items "1" to "9" also count here, so the check mainly skips the
                // handler while the list is unbound and empty.
                if (cbBoxGrade.Items.Count > 0)
                {
                    Schoolid = int.Parse(cbBoxSchool.SelectedValue.ToString());

                    dataSrv = new EvaluateExe.EvaluateDataSvr.EvaluateDataService();


                    // All classes of the school are fetched again on every grade change and then
                    // filtered locally.
                    ds = dataSrv.GetClassInfoBySchollId(Schoolid);
                    classTable = ds.Tables[0];


                    if (classTable != null && cbBoxGrade.Items.Count > 0)
                    {
                        gradeID = int.Parse(cbBoxGrade.SelectedValue.ToString());

                        // For example, gradeID 3 gives the filter "gradeid=3", so only class rows
                        // whose gradeid column equals 3 are returned.
                        rows = classTable.Select("gradeid=" + gradeID.ToString());
                        // Clone copies only the columns, so newData starts empty and receives just
                        // the matching rows; an empty result leaves cbBoxClass with no items.
                        DataTable newData = classTable.Clone();

                        foreach (DataRow row in rows)
                        {
                            newData.ImportRow(row);
                        }

                        cbBoxClass.DataSource = newData;

                        cbBoxClass.DisplayMember = "name";
                        cbBoxClass.ValueMember = "id";
                    }
                }
			}
			catch(Exception)
			{
			}
		}

		private void btncancel_Click(object sender, System.EventArgs e)
		{
			// Close, then Dispose(true), so the form cannot be shown again after Cancel.
			this.Close();
			this.Dispose(true);
		}

		/// <summary>
		/// Checks the fields in screen order and returns at the first failure, moving focus to the
		/// field at fault; the web service is only called after the confirmation dialog returns OK.
		/// </summary>
		private void btnFinishReg_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Calls the server first, so an empty or taken username is rejected before any
				// other field is looked at.
				returnCount = CheckUserNameExists();

				if (returnCount < 0)
				{
					MessageBox.Show(this, "请填写您的用户名\n\r建议填写您的姓名", EvaluateLocal.productName);
					return;
				}
				// Only -1 and 1 stop here; any other count, normally 0, lets validation go on.
				if (returnCount == 1)
				{
					this.txtUsername.Focus();
					return;
				}

				if (txtPwdfirst.Text.Trim() == string.Empty || txtPwdsecond.Text.Trim() == string.Empty)
				{
					MessageBox.Show(this, "请填写密码", EvaluateLocal.productName);
					txtPwdfirst.Focus();
					return;
				}
				// CheckPassword compares the trimmed texts, so "abc " and "abc" count as matching.
				returnCount = CheckPassword();

				if (returnCount < 1)
				{
					MessageBox.Show(this, "请检查两次密码是否一致", EvaluateLocal.productName);
					txtPwdfirst.Focus();
					return;
				}

				if (txtTruename.Text.Trim() == string.Empty)
				{
					MessageBox.Show(this, "请填写真实姓名", EvaluateLocal.productName);
					txtTruename.Focus();
					return;
				}
				if (cbBoxClass.Items.Count == 0)
				{
					MessageBox.Show(this, "请选择您所在的班级", EvaluateLocal.productName);
					cbBoxClass.Focus();
					return;
				}
				// The date is read from the picker's text. Today's date or any later date is
				// rejected, so a birthday must be yesterday or earlier.
				if (DateTime.Parse(this.dateTimePicker1.Text) >= System.DateTime.Today)
				{
					MessageBox.Show(this, "请正确选择您的生日", EvaluateLocal.productName);
					dateTimePicker1.Focus();
					return;
				}
				// cbBoxQues accepts typed text, so its Text is checked, not its selection.
				if (cbBoxQues.Text.Trim() == string.Empty)
				{
					MessageBox.Show(this, "请填写密码保护问题", EvaluateLocal.productName);
					cbBoxQues.Focus();
					return;
				}
				if (this.txtAnswer.Text.Trim() == string.Empty)
				{
					MessageBox.Show(this, "请填写密码保护问题的答案", EvaluateLocal.productName);
					txtAnswer.Focus();
					return;
				}

				string username = this.txtUsername.Text.Trim();
				// The password is stored trimmed, the same way it was compared.
				string password = this.txtPwdfirst.Text.Trim();
				string truename = this.txtTruename.Text.Trim();
				string question = this.cbBoxQues.Text.Trim();
				string answer = this.txtAnswer.Text.Trim();
				int regionid;
				int classid;
				int sex;
				DateTime birthday = DateTime.Parse(this.dateTimePicker1.Text);

				regionid = int.Parse(this.cbBoxArea.SelectedValue.ToString());
				classid = int.Parse(this.cbBoxClass.SelectedValue.ToString());
				// The index of the sex list is sent as is: 0 for the first entry, 1 for the
				// second.
				sex = this.cbBoxSex.SelectedIndex;
				
				DialogResult ret = MessageBox.Show(this, "请核对您的注册信息是否正确：\n" +
					"用户名：" + username +
					"\n真实姓名：" + truename +
					"\n学校：" + cbBoxCity.Text + ">" + cbBoxArea.Text + ">" + cbBoxSchool.Text +
					"\n年级：" + cbBoxGrade.Text +
					"\n班级：" + cbBoxClass.Text +
					"\n性别：" + this.cbBoxSex.Text +
					"\n生日：" + this.dateTimePicker1.Text +
					"\n密码保护问题：" + this.cbBoxQues.Text +
					"\n答案：" + this.txtAnswer.Text +
                    "\r\n\n注册后您还可登录金太阳网站("+RenlenexURL+")修改个人资料或班级信息。",
					EvaluateLocal.productName, 
					MessageBoxButtons.OKCancel, 
					MessageBoxIcon.Asterisk);
				if (ret == DialogResult.OK)
				{
					dataSrv = new EvaluateExe.EvaluateDataSvr.EvaluateDataService();
					// The value returned by the service is kept in returnCount and, in edit mode,
					// used as the student id below.
					returnCount = dataSrv.AddStudentInfo(username, password, truename, question, answer, classid, sex, birthday);
					dataSrv = null;

                    if (!isStudent)
                    {
                        StudentInfoSave data = new StudentInfoSave();
                        data.studentid = returnCount;
                        Program.offLineStudentId = returnCount;
                    }
				}
				// The form is disposed whether the confirmation was OK or Cancel. Any exception is
				// shown and leaves the form open.
				this.Dispose(true);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "注册失败，请重试。\n" + ex.Message, EvaluateLocal.productName);
			}
		}

        /// <summary>
        /// 检索用户名是否已存在
        /// </summary>
        /// <returns>返回值count=0=可用；count=1=已存在；count=-1=未被赋值</returns>
        private int CheckUserNameExists()
        {
            int count = 0;
            try
            {
                if (txtUsername.Text.Trim() == string.Empty)
                {
                    txtUsername.Focus();
                    return -1;
                }

                dataSrv = new EvaluateExe.EvaluateDataSvr.EvaluateDataService();
                count = dataSrv.CheckUserNameIsExists(txtUsername.Text.Trim());
                dataSrv = null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return count;
        }

        private int CheckPassword()
        {
            // Returns 1 only when both trimmed passwords are non-empty and equal; every other case
            // returns 0 and moves focus to the first box.
            if (txtPwdfirst.Text.Trim() == string.Empty || txtPwdsecond.Text.Trim() == string.Empty)
            {
                txtPwdfirst.Focus();
                return 0;
            }
            if (txtPwdfirst.Text.Trim() != txtPwdsecond.Text.Trim())
            {
                txtPwdfirst.Focus();
                return 0;
            }
            if (txtPwdfirst.Text.Trim() == txtPwdsecond.Text.Trim())
            {
                return 1;
            }
            return 1;
        }


		/// <summary>
		/// Runs each time focus leaves the username box, so the server is asked about the name
		/// before Finish is clicked.
		/// </summary>
		private void txtUsername_Leave(object sender, System.EventArgs e)
		{
			if (txtUsername.Text.Trim()==string.Empty)
			{
				lblError.Text="*";
				txtUsername.Focus();
			}
			else
			{
				// The text is cleaned before the check, so a name made only of removed characters
				// becomes empty and is flagged with "*".
				this.txtUsername.Text = CleanInput(txtUsername.Text);
				try
				{
					returnCount = CheckUserNameExists();
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, "无法连接到服务器\n" + ex.Message, EvaluateLocal.productName);
					return;
				}
				if (returnCount < 0)
				{
					lblError.Text="*";
					txtUsername.Focus();
				}
				else if (returnCount == 1)
				{
					// Focus returns to the box, so the user must change a taken name before
					// leaving the field.
					lblError.Text="*已存在";
					txtUsername.Focus();
				}
				else
					lblError.Text="";
			}
		}
		
		private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			InitData();
		}

		private string CleanInput(string strIn)
		{

			// Removes every character that falls outside the bracketed class; nothing is escaped
			// or replaced, only deleted.
			return System.Text.RegularExpressions.Regex.Replace(strIn,"[^\\w\\.@-\\xa1-\\xff]","");
		}

        /// <summary>
        /// The hover handlers only swap images between resources; they leave enabled state alone.
        /// </summary>
        private void picBoxCancel_MouseEnter(object sender, EventArgs e)
        {
            picBoxCancel.Image = EvaluateLocal.cancelh;

        }

        private void picBoxCancel_MouseLeave(object sender, EventArgs e)
        {
            picBoxCancel.Image = EvaluateLocal.cancel;
        }

        private void picBoxFinish_MouseEnter(object sender, EventArgs e)
        {
            picBoxFinish.Image = EvaluateLocal.完成h;
        }

        private void picBoxFinish_MouseLeave(object sender, EventArgs e)
        {
            picBoxFinish.Image = EvaluateLocal.完成;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Nothing happens when modiurl.dat is absent. The full #url value is opened, not the
            // host that RenlenexURL derives from it.
            if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\modiurl.dat"))
            {
                fileio = new FileIO();
                string url = fileio.ReadFileByLineSymbol(System.Windows.Forms.Application.StartupPath + "\\modiurl.dat", "#url");
                url = fileio.SubStringWithSymbol(url, ":");
                System.Diagnostics.Process.Start(url);
            }
        }

        /// <summary>
        /// 获取金太阳网站
        /// </summary>
        private string RenlenexURL
        {
            get
            {
                // Each read creates a new FileIO and opens modiurl.dat again.
                fileio = new FileIO();
                if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\modiurl.dat"))
                {
                    string url = fileio.ReadFileByLineSymbol(System.Windows.Forms.Application.StartupPath + "\\modiurl.dat", "#url");
                    url = fileio.SubStringWithSymbol(url, ":");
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
                            if (url.IndexOf("/") >= 0)
                                url = url.Substring(0, url.IndexOf("/"));
                            return url;
                        }
                    }
                }
                return "mail.school-eval.example";
            }
        
        }

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container only when called with disposing true; base.Dispose
			// always runs.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer-generated layout. It wires every event handler named above; the picture boxes
		/// act as the Finish and Cancel buttons, and the grade combo's items "1" to "9" are
		/// replaced once a DataSource is bound.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtTruename = new System.Windows.Forms.TextBox();
			this.txtPwdsecond = new System.Windows.Forms.TextBox();
			this.txtPwdfirst = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.cbBoxArea = new System.Windows.Forms.ComboBox();
			this.cbBoxCity = new System.Windows.Forms.ComboBox();
			this.cbBoxPro = new System.Windows.Forms.ComboBox();
			this.lbltitlemsg = new System.Windows.Forms.Label();
			this.cbBoxClass = new System.Windows.Forms.ComboBox();
			this.cbBoxSchool = new System.Windows.Forms.ComboBox();
			this.cbBoxGrade = new System.Windows.Forms.ComboBox();
			this.cbBoxSex = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.txtUsername = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.txtAnswer = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.lblError = new System.Windows.Forms.Label();
			this.cbBoxQues = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.lblmsg = new System.Windows.Forms.Label();
			this.picBoxCancel = new System.Windows.Forms.PictureBox();
			this.picBoxFinish = new System.Windows.Forms.PictureBox();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.picBoxCancel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picBoxFinish)).BeginInit();
			this.SuspendLayout();
			// 
			// txtTruename
			// 
			this.txtTruename.Location = new System.Drawing.Point(148, 251);
			this.txtTruename.MaxLength = 100;
			this.txtTruename.Name = "txtTruename";
			this.txtTruename.Size = new System.Drawing.Size(141, 21);
			this.txtTruename.TabIndex = 4;
			this.txtTruename.Tag = "真实姓名";
			// 
			// txtPwdsecond
			// 
			this.txtPwdsecond.Location = new System.Drawing.Point(148, 223);
			this.txtPwdsecond.MaxLength = 100;
			this.txtPwdsecond.Name = "txtPwdsecond";
			this.txtPwdsecond.Size = new System.Drawing.Size(141, 21);
			this.txtPwdsecond.TabIndex = 3;
			this.txtPwdsecond.UseSystemPasswordChar = true;
			// 
			// txtPwdfirst
			// 
			this.txtPwdfirst.Location = new System.Drawing.Point(148, 195);
			this.txtPwdfirst.MaxLength = 100;
			this.txtPwdfirst.Name = "txtPwdfirst";
			this.txtPwdfirst.Size = new System.Drawing.Size(141, 21);
			this.txtPwdfirst.TabIndex = 2;
			this.txtPwdfirst.UseSystemPasswordChar = true;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.BackColor = System.Drawing.Color.Transparent;
			this.label6.ForeColor = System.Drawing.Color.FromArgb(0, 28, 107);
			this.label6.Location = new System.Drawing.Point(81, 255);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(65, 12);
			this.label6.TabIndex = 26;
			this.label6.Text = "真实姓名：";
			// 
			// cbBoxArea
			// 
			this.cbBoxArea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBoxArea.FormattingEnabled = true;
			this.cbBoxArea.Location = new System.Drawing.Point(419, 228);
			this.cbBoxArea.Name = "cbBoxArea";
			this.cbBoxArea.Size = new System.Drawing.Size(121, 20);
			this.cbBoxArea.TabIndex = 11;
			this.cbBoxArea.SelectedIndexChanged += new System.EventHandler(this.cbBoxArea_SelectedIndexChanged);
			// 
			// cbBoxCity
			// 
			this.cbBoxCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBoxCity.FormattingEnabled = true;
			this.cbBoxCity.Location = new System.Drawing.Point(419, 200);
			this.cbBoxCity.Name = "cbBoxCity";
			this.cbBoxCity.Size = new System.Drawing.Size(121, 20);
			this.cbBoxCity.TabIndex = 10;
			this.cbBoxCity.SelectedIndexChanged += new System.EventHandler(this.cbBoxCity_SelectedIndexChanged);
			// 
			// cbBoxPro
			// 
			this.cbBoxPro.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBoxPro.FormattingEnabled = true;
			this.cbBoxPro.Location = new System.Drawing.Point(419, 171);
			this.cbBoxPro.Name = "cbBoxPro";
			this.cbBoxPro.Size = new System.Drawing.Size(121, 20);
			this.cbBoxPro.TabIndex = 9;
			this.cbBoxPro.SelectedIndexChanged += new System.EventHandler(this.cbBoxPro_SelectedIndexChanged);
			// 
			// lbltitlemsg
			// 
			this.lbltitlemsg.AutoSize = true;
			this.lbltitlemsg.BackColor = System.Drawing.Color.Transparent;
			this.lbltitlemsg.ForeColor = System.Drawing.Color.FromArgb(0, 28, 107);
			this.lbltitlemsg.Location = new System.Drawing.Point(41, 126);
			this.lbltitlemsg.Name = "lbltitlemsg";
			this.lbltitlemsg.Size = new System.Drawing.Size(245, 12);
			this.lbltitlemsg.TabIndex = 30;
			this.lbltitlemsg.Text = "您选择的是注册学生。请按要求填写以下信息";
			// 
			// cbBoxClass
			// 
			this.cbBoxClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBoxClass.FormattingEnabled = true;
			this.cbBoxClass.Location = new System.Drawing.Point(419, 304);
			this.cbBoxClass.Name = "cbBoxClass";
			this.cbBoxClass.Size = new System.Drawing.Size(121, 20);
			this.cbBoxClass.TabIndex = 14;
			// 
			// cbBoxSchool
			// 
			this.cbBoxSchool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBoxSchool.FormattingEnabled = true;
			this.cbBoxSchool.Location = new System.Drawing.Point(419, 252);
			this.cbBoxSchool.Name = "cbBoxSchool";
			this.cbBoxSchool.Size = new System.Drawing.Size(121, 20);
			this.cbBoxSchool.TabIndex = 12;
			this.cbBoxSchool.SelectedIndexChanged += new System.EventHandler(this.cbBoxSchool_SelectedIndexChanged);
			// 
			// cbBoxGrade
			// 
			this.cbBoxGrade.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBoxGrade.FormattingEnabled = true;
			this.cbBoxGrade.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
			this.cbBoxGrade.Location = new System.Drawing.Point(419, 278);
			this.cbBoxGrade.Name = "cbBoxGrade";
			this.cbBoxGrade.Size = new System.Drawing.Size(121, 20);
			this.cbBoxGrade.TabIndex = 13;
			this.cbBoxGrade.SelectedIndexChanged += new System.EventHandler(this.cbBoxGrade_SelectedIndexChanged);
			// 
			// cbBoxSex
			// 
			this.cbBoxSex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBoxSex.FormattingEnabled = true;
			this.cbBoxSex.Items.AddRange(new object[] {
            "男",
            "女"});
			this.cbBoxSex.Location = new System.Drawing.Point(148, 279);
			this.cbBoxSex.Name = "cbBoxSex";
			this.cbBoxSex.Size = new System.Drawing.Size(141, 20);
			this.cbBoxSex.TabIndex = 5;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.ForeColor = System.Drawing.Color.FromArgb(0, 28, 107);
			this.label2.Location = new System.Drawing.Point(81, 200);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(65, 12);
			this.label2.TabIndex = 26;
			this.label2.Text = "密    码：";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.ForeColor = System.Drawing.Color.FromArgb(0, 28, 107);
			this.label3.Location = new System.Drawing.Point(81, 227);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(65, 12);
			this.label3.TabIndex = 26;
			this.label3.Text = "密码重复：";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.ForeColor = System.Drawing.Color.FromArgb(0, 28, 107);
			this.label4.Location = new System.Drawing.Point(82, 285);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(65, 12);
			this.label4.TabIndex = 26;
			this.label4.Text = "性    别：";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.ForeColor = System.Drawing.Color.FromArgb(0, 28, 107);
			this.label5.Location = new System.Drawing.Point(82, 310);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(65, 12);
			this.label5.TabIndex = 26;
			this.label5.Text = "生    日：";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.BackColor = System.Drawing.Color.Transparent;
			this.label7.ForeColor = System.Drawing.Color.FromArgb(0, 28, 107);
			this.label7.Location = new System.Drawing.Point(340, 176);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(77, 12);
			this.label7.TabIndex = 26;
			this.label7.Text = "省、直辖市：";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.BackColor = System.Drawing.Color.Transparent;
			this.label8.ForeColor = System.Drawing.Color.FromArgb(0, 28, 107);
			this.label8.Location = new System.Drawing.Point(365, 205);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(53, 12);
			this.label8.TabIndex = 26;
			this.label8.Text = "城  市：";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.BackColor = System.Drawing.Color.Transparent;
			this.label9.ForeColor = System.Drawing.Color.FromArgb(0, 28, 107);
			this.label9.Location = new System.Drawing.Point(364, 231);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(53, 12);
			this.label9.TabIndex = 26;
			this.label9.Text = "县或区：";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.BackColor = System.Drawing.Color.Transparent;
			this.label10.ForeColor = System.Drawing.Color.FromArgb(0, 28, 107);
			this.label10.Location = new System.Drawing.Point(365, 255);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(53, 12);
			this.label10.TabIndex = 26;
			this.label10.Text = "学  校：";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.BackColor = System.Drawing.Color.Transparent;
			this.label11.ForeColor = System.Drawing.Color.FromArgb(0, 28, 107);
			this.label11.Location = new System.Drawing.Point(365, 281);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(53, 12);
			this.label11.TabIndex = 26;
			this.label11.Text = "年  级：";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.BackColor = System.Drawing.Color.Transparent;
			this.label12.ForeColor = System.Drawing.Color.FromArgb(0, 28, 107);
			this.label12.Location = new System.Drawing.Point(365, 307);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(53, 12);
			this.label12.TabIndex = 26;
			this.label12.Text = "班  级：";
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Checked = false;
			this.dateTimePicker1.Location = new System.Drawing.Point(148, 304);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(141, 21);
			this.dateTimePicker1.TabIndex = 6;
			this.dateTimePicker1.Value = new System.DateTime(1997, 6, 1, 11, 49, 0, 0);
			// 
			// txtUsername
			// 
			this.txtUsername.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.txtUsername.Location = new System.Drawing.Point(148, 165);
			this.txtUsername.MaxLength = 100;
			this.txtUsername.Name = "txtUsername";
			this.txtUsername.Size = new System.Drawing.Size(141, 21);
			this.txtUsername.TabIndex = 1;
			this.txtUsername.Leave += new System.EventHandler(this.txtUsername_Leave);
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.BackColor = System.Drawing.Color.Transparent;
			this.label13.ForeColor = System.Drawing.Color.FromArgb(0, 28, 107);
			this.label13.Location = new System.Drawing.Point(81, 175);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(65, 12);
			this.label13.TabIndex = 26;
			this.label13.Text = "用 户 名：";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.BackColor = System.Drawing.Color.Transparent;
			this.label14.ForeColor = System.Drawing.Color.FromArgb(0, 28, 107);
			this.label14.Location = new System.Drawing.Point(58, 334);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(89, 12);
			this.label14.TabIndex = 26;
			this.label14.Text = "密码保护问题：";
			// 
			// txtAnswer
			// 
			this.txtAnswer.Location = new System.Drawing.Point(148, 357);
			this.txtAnswer.MaxLength = 100;
			this.txtAnswer.Name = "txtAnswer";
			this.txtAnswer.Size = new System.Drawing.Size(141, 21);
			this.txtAnswer.TabIndex = 8;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.BackColor = System.Drawing.Color.Transparent;
			this.label15.ForeColor = System.Drawing.Color.FromArgb(0, 28, 107);
			this.label15.Location = new System.Drawing.Point(82, 360);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(65, 12);
			this.label15.TabIndex = 26;
			this.label15.Text = "答    案：";
			// 
			// lblError
			// 
			this.lblError.AutoSize = true;
			this.lblError.BackColor = System.Drawing.Color.Transparent;
			this.lblError.ForeColor = System.Drawing.Color.Red;
			this.lblError.Location = new System.Drawing.Point(296, 170);
			this.lblError.Name = "lblError";
			this.lblError.Size = new System.Drawing.Size(0, 12);
			this.lblError.TabIndex = 26;
			// 
			// cbBoxQues
			// 
			this.cbBoxQues.FormattingEnabled = true;
			this.cbBoxQues.Location = new System.Drawing.Point(148, 331);
			this.cbBoxQues.Name = "cbBoxQues";
			this.cbBoxQues.Size = new System.Drawing.Size(138, 20);
			this.cbBoxQues.TabIndex = 31;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.ForeColor = System.Drawing.Color.FromArgb(0, 28, 107);
			this.label1.Location = new System.Drawing.Point(40, 143);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(233, 12);
			this.label1.TabIndex = 30;
			this.label1.Text = "有任何疑问请致电 0755-00000000 或访问 ";
			// 
			// backgroundWorker1
			// 
			this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
			// 
			// lblmsg
			// 
			this.lblmsg.AutoSize = true;
			this.lblmsg.BackColor = System.Drawing.Color.Transparent;
			this.lblmsg.ForeColor = System.Drawing.Color.Red;
			this.lblmsg.Location = new System.Drawing.Point(29, 418);
			this.lblmsg.Name = "lblmsg";
			this.lblmsg.Size = new System.Drawing.Size(113, 12);
			this.lblmsg.TabIndex = 26;
			this.lblmsg.Text = "正在检测网络......";
			// 
			// picBoxCancel
			// 
			this.picBoxCancel.BackColor = System.Drawing.Color.Transparent;
			this.picBoxCancel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picBoxCancel.Image = EvaluateLocal.cancel;
			this.picBoxCancel.Location = new System.Drawing.Point(415, 392);
			this.picBoxCancel.Name = "picBoxCancel";
			this.picBoxCancel.Size = new System.Drawing.Size(76, 25);
			this.picBoxCancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picBoxCancel.TabIndex = 32;
			this.picBoxCancel.TabStop = false;
			this.picBoxCancel.MouseLeave += new System.EventHandler(this.picBoxCancel_MouseLeave);
			this.picBoxCancel.Click += new System.EventHandler(this.btncancel_Click);
			this.picBoxCancel.MouseEnter += new System.EventHandler(this.picBoxCancel_MouseEnter);
			// 
			// picBoxFinish
			// 
			this.picBoxFinish.BackColor = System.Drawing.Color.Transparent;
			this.picBoxFinish.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picBoxFinish.Image = EvaluateLocal.完成;
			this.picBoxFinish.Location = new System.Drawing.Point(318, 392);
			this.picBoxFinish.Name = "picBoxFinish";
			this.picBoxFinish.Size = new System.Drawing.Size(76, 25);
			this.picBoxFinish.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picBoxFinish.TabIndex = 32;
			this.picBoxFinish.TabStop = false;
			this.picBoxFinish.MouseLeave += new System.EventHandler(this.picBoxFinish_MouseLeave);
			this.picBoxFinish.Click += new System.EventHandler(this.btnFinishReg_Click);
			this.picBoxFinish.MouseEnter += new System.EventHandler(this.picBoxFinish_MouseEnter);
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.BackColor = System.Drawing.Color.Transparent;
			this.linkLabel1.LinkVisited = true;
			this.linkLabel1.Location = new System.Drawing.Point(271, 143);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(65, 12);
			this.linkLabel1.TabIndex = 33;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "金太阳网站";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// Reg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = EvaluateLocal.RegNew;
			this.ClientSize = new System.Drawing.Size(601, 458);
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.picBoxFinish);
			this.Controls.Add(this.picBoxCancel);
			this.Controls.Add(this.cbBoxQues);
			this.Controls.Add(this.dateTimePicker1);
			this.Controls.Add(this.cbBoxSex);
			this.Controls.Add(this.cbBoxClass);
			this.Controls.Add(this.cbBoxSchool);
			this.Controls.Add(this.cbBoxGrade);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lbltitlemsg);
			this.Controls.Add(this.cbBoxArea);
			this.Controls.Add(this.cbBoxCity);
			this.Controls.Add(this.cbBoxPro);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.lblmsg);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lblError);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.txtAnswer);
			this.Controls.Add(this.txtPwdsecond);
			this.Controls.Add(this.txtPwdfirst);
			this.Controls.Add(this.txtUsername);
			this.Controls.Add(this.txtTruename);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "Reg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "评价系统-学生注册";
			this.Load += new System.EventHandler(this.Reg_Load);
			((System.ComponentModel.ISupportInitialize)(this.picBoxCancel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picBoxFinish)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

	}
}
