/*
 * Builds a legacy .xls workbook with NPOI and then hands the file to the shell to open. Row 0
 * holds the title, row 1 the header names, and data starts at row 2. Table row r therefore lands
 * on sheet row r + 2; for example, the third record (r = 2) goes to sheet row 4, which Excel shows
 * as row 5.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace EvaluateExe
{
    /// <summary>
    /// 将表格导出为 Excel 文件并打开
    /// </summary>
    public class ExcelExport
    {
        /// <summary>
        /// 在临时文件夹生成 .xls：第一行为标题，第二行为列名，其后每行一条记录；然后打开它
        /// </summary>
        public void ExptExcel(DataTable table, string title, string[] columnNames)
        {
            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            sheet.CreateRow(0).CreateCell(0).SetCellValue(title);
            IRow header = sheet.CreateRow(1);
            for (int i = 0; i < columnNames.Length; i++)
            {
                header.CreateCell(i).SetCellValue(columnNames[i]);
            }
            for (int r = 0; r < table.Rows.Count; r++)
            {
                IRow row = sheet.CreateRow(r + 2);
                for (int c = 0; c < table.Columns.Count; c++)
                {
                    // Every value goes through ToString, so numbers and dates are stored as text
                    // cells.
                    row.CreateCell(c).SetCellValue(table.Rows[r][c].ToString());
                }
            }

            // The millisecond timestamp keeps two exports from reusing one file name.
            string path = Path.Combine(Path.GetTempPath(), EvaluateLocal.productName + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".xls");
            using (FileStream fs = File.Create(path))
            {
                book.Write(fs);
            }
            try
            {
                Process.Start(path);
            }
            catch (Exception)
            {
                // 系统没有能打开 .xls 的程序时，文件已保存在 path
            }
        }
    }
}
