/*
 * Static helpers for pages. They hash passwords with MD5, test for numbers, and dedupe and sort
 * comma lists through NumberFirstComparer. They also read checked GridView keys, join id lists,
 * fill date drop-downs and copy a reader into a DataTable.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;
using System.Web.UI.WebControls;

namespace ZenviVia.Role
{
    /// <summary>
    /// 页面和字符串的公用方法
    /// </summary>
    public class Tools
    {
        /// <summary>
        /// 密码加密(MD5,十六进制大写)
        /// </summary>
        public static string Encrypt(string value)
        {
            // Null hashes like ""; the 16-byte hash becomes 32 uppercase hex characters once
            // BitConverter's dashes are removed.
            byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(value ?? ""));
            return BitConverter.ToString(hash).Replace("-", "");
        }

        public static bool IsNumeric(string value)
        {
            double d;
            // Uses the current culture and accepts forms such as " 12 ", "-5" and "1e3".
            return double.TryParse(value, out d);
        }

        /// <summary>
        /// 逗号分隔的值排序去重
        /// </summary>
        public static ArrayList GetDistValueArrayList(string values)
        {
            ArrayList list = new ArrayList();
            foreach (string s in (values ?? "").Split(','))
            {
                string v = s.Trim();
                // Pieces are trimmed, empty ones are dropped, and duplicates are compared by exact
                // text after the trim.
                if (v.Length > 0 && !list.Contains(v)) list.Add(v);
            }
            // For example, "10,2,a,2, " gives [2, 10, a]: numbers compare by value, and any pair
            // with a non-number compares ordinally.
            list.Sort(new NumberFirstComparer());
            return list;
        }

        public static string GetDistValues(string values)
        {
            return string.Join(",", (string[])GetDistValueArrayList(values).ToArray(typeof(string)));
        }

        private class NumberFirstComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                long a, b;
                if (long.TryParse((string)x, out a) && long.TryParse((string)y, out b)) return a.CompareTo(b);
                return string.CompareOrdinal((string)x, (string)y);
            }
        }

        /// <summary>
        /// GridView中选中(checkBoxId)的行的主键(keyField)值
        /// </summary>
        public static string[] GetIds(string keyField, string checkBoxId, GridView gv)
        {
            ArrayList ids = new ArrayList();
            foreach (GridViewRow row in gv.Rows)
            {
                CheckBox chk = row.FindControl(checkBoxId) as CheckBox;
                if (chk != null && chk.Checked)
                {
                    // A keyField missing from DataKeyNames gives null here, so the row's first key
                    // value, DataKey.Value, is used instead.
                    object key = gv.DataKeys[row.RowIndex].Values[keyField];
                    ids.Add(Convert.ToString(key ?? gv.DataKeys[row.RowIndex].Value));
                }
            }
            return (string[])ids.ToArray(typeof(string));
        }

        /// <summary>
        /// mode 1: "1,2,3" (用于IN);mode 0: "1,2,3," (保存的代码列表)
        /// </summary>
        public static string GetIdstr(string[] ids, int mode)
        {
            string s = string.Join(",", ids);
            // For example, ["1","2"] gives "1,2," in mode 0 and "1,2" in mode 1; an empty array
            // gives "" in both modes.
            return mode == 0 && s.Length > 0 ? s + "," : s;
        }

        public static void SetPageDate(DropDownList year, DropDownList month)
        {
            year.Items.Clear();
            month.Items.Clear();
            year.Items.Add("选择年份");
            month.Items.Add("选择月份");
            // The prompt item sits at index 0, followed by the years from 2000 through next year,
            // so the current year is always present for SelectedValue.
            for (int y = 2000; y <= DateTime.Now.Year + 1; y++) year.Items.Add(y.ToString());
            for (int m = 1; m <= 12; m++) month.Items.Add(m.ToString());
            year.SelectedValue = DateTime.Now.Year.ToString();
            month.SelectedValue = DateTime.Now.Month.ToString();
        }

        public static void SetPageDay(DropDownList day)
        {
            day.Items.Clear();
            day.Items.Add("选择日期");
            // Always offers 1 to 31, whatever the month.
            for (int d = 1; d <= 31; d++) day.Items.Add(d.ToString());
            day.SelectedValue = DateTime.Now.Day.ToString();
        }

        public static DataTable ConvertDataReaderToDataTable(SqlDataReader reader)
        {
            if (reader == null) return null;
            DataTable table = new DataTable();
            // Load reads every row; closing the reader afterwards also closes its connection when
            // it was opened with CloseConnection.
            table.Load(reader);
            reader.Close();
            return table;
        }
    }
}
