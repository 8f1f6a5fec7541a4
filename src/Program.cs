using System;
using System.Windows.Forms;

namespace EvaluateExe
{
    /// <summary>
    /// 程序入口及全局状态
    /// </summary>
    static class Program
    {
        /// <summary>
        /// 登录状态
        /// </summary>
        public static int userStatus;
        /// <summary>
        /// 登录的用户名
        /// </summary>
        public static string userLoginName = String.Empty;
        /// <summary>
        /// 是否联网
        /// </summary>
        public static bool isOnline;
        /// <summary>
        /// 登录返回的票据
        /// </summary>
        public static string ticketProtected;
        /// <summary>
        /// 登录用户的ID
        /// </summary>
        public static int userId;
        /// <summary>
        /// 导入记录时选定的学生ID
        /// </summary>
        public static int offLineStudentId;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Login());
        }
    }
}
