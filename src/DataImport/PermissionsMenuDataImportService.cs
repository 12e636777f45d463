/*
 * Imports back-office menu entries from a spreadsheet table. ImportData builds one column option
 * per PermissionsMenu property, each with header names, a required flag and a converter, and
 * rejects the whole import if any required column is absent. Otherwise each row is converted into
 * a PermissionsMenu and conversion errors are collected into one message. Only when no row fails
 * are all records passed to PermissionsMenuServices.Excel, after which the menu cache is cleared.
 * The row counter rowid is shared by the loop and the converter lambdas.
 */
using Lanravia.DAL;
using Lanravia.Models;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Web.UI;

namespace Lanravia.DataImport
{
    public class PermissionsMenuDataImportService : IDataImportService
    {
        public override string Name { get { return "后台菜单数据导入"; } }

        public override ResultModel ImportData(ResultModel r, DataTable dt, bool isHastitle, bool isOnlyAdd, bool isKeepIdentity, PermissionsAdmin admin)
        {
            // Name of an extra all-empty column added to the table. An option whose
            // DataTableColumn equals this name is treated as having no column in the file.
            string emptyColumn = "null";
            List<PermissionsMenu> ltM = new List<PermissionsMenu>();
            // Row numbers follow the sheet. Because rowid is incremented before each row is read,
            // the first data row is numbered 2 when there is a title row and 1 when there is none.
            int rowid = isHastitle ? 1 : 0;
            // Modifies the caller's DataTable; if the table already has a column named null, Add
            // throws a DuplicateNameException.
            dt.Columns.Add(emptyColumn, typeof(string));
            // Fills the new column with empty strings instead of leaving DBNull in every row.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i][emptyColumn] = "";
            }
            List<DataTableToModelOptionBase<PermissionsMenu>> ltOption = new List<DataTableToModelOptionBase<PermissionsMenu>>();
            // Each option takes the next position, so ID gets 1 and WebInfoId gets 20. Reordering
            // these Add calls changes the position passed to GetColumnsName for each field.
            int columIndex = 1;
            // Each entry gives the property, the header names tried for it, whether the column is
            // required, and a converter. Numeric fields accept the full long range, and the last
            // converter argument is the negation of the required flag.
            ltOption.Add(DataTableToModelOption.Creat<PermissionsMenu, long>(x => x.ID, ExcelHelper.GetColumnsName(new string[] { "ID", "序号", "标识", "标识列" }, isHastitle, columIndex++, dt), false, (rowNumber, columnName, val, isReqquired) => { return ExcelHelper.GetLong(val, true, long.MinValue, long.MaxValue, rowNumber, columnName, !isReqquired); }));
            // These lambdas capture the rowid variable itself, so when a converter runs it sees
            // the number of the row currently being read.
            ltOption.Add(DataTableToModelOption.Creat<PermissionsMenu, long>(x => x.ParentId, ExcelHelper.GetColumnsName(new string[] { "ParentID", "父标识", "父ID" }, isHastitle, columIndex++, dt), true, (rowNumber, columnName, val, isReqquired) => { return ExcelHelper.GetLong(val, true, long.MinValue, long.MaxValue, rowid, columnName, !isReqquired); }));
            ltOption.Add(DataTableToModelOption.Creat<PermissionsMenu, long>(x => x.LeftId, ExcelHelper.GetColumnsName(new string[] { "LeftID", "左序号", "左ID" }, isHastitle, columIndex++, dt), false, (rowNumber, columnName, val, isReqquired) => { return ExcelHelper.GetLong(val, true, long.MinValue, long.MaxValue, rowid, columnName, !isReqquired); }));
            ltOption.Add(DataTableToModelOption.Creat<PermissionsMenu, long>(x => x.RightId, ExcelHelper.GetColumnsName(new string[] { "RightID", "右序号", "右ID" }, isHastitle, columIndex++, dt), false, (rowNumber, columnName, val, isReqquired) => { return ExcelHelper.GetLong(val, true, long.MinValue, long.MaxValue, rowid, columnName, !isReqquired); }));
            // String fields pass lower and upper bounds to GetString: 1 and 50 here, 0 and 50 for
            // IconCode, 0 and 200 for Url, and 1 and 100 for CheckKey.
            ltOption.Add(DataTableToModelOption.Creat<PermissionsMenu, string>(x => x.Title, ExcelHelper.GetColumnsName(new string[] { "Title", "菜单名", "显示名" }, isHastitle, columIndex++, dt), true, (rowNumber, columnName, val, isReqquired) => { return ExcelHelper.GetString(val, 1, 50, rowid, columnName, !isReqquired); }));
            ltOption.Add(DataTableToModelOption.Creat<PermissionsMenu, string>(x => x.IconCode, ExcelHelper.GetColumnsName(new string[] { "IconCode", "图标", "显示图标" }, isHastitle, columIndex++, dt), false, (rowNumber, columnName, val, isReqquired) => { return ExcelHelper.GetString(val, 0, 50, rowid, columnName, !isReqquired); }));
            ltOption.Add(DataTableToModelOption.Creat<PermissionsMenu, string>(x => x.Url, ExcelHelper.GetColumnsName(new string[] { "Url", "地址", "操作地址" }, isHastitle, columIndex++, dt), true, (rowNumber, columnName, val, isReqquired) => { return ExcelHelper.GetString(val, 0, 200, rowid, columnName, !isReqquired); }));
            ltOption.Add(DataTableToModelOption.Creat<PermissionsMenu, string>(x => x.CheckKey, ExcelHelper.GetColumnsName(new string[] { "CheckKey", "权限标识", "验证权限" }, isHastitle, columIndex++, dt), true, (rowNumber, columnName, val, isReqquired) => { return ExcelHelper.GetString(val, 1, 100, rowid, columnName, !isReqquired); }));
            // Boolean converters use the three-argument form, receiving only the row number,
            // column name and value, and pass false to GetBool.
            ltOption.Add(DataTableToModelOption.Creat<PermissionsMenu, bool>(x => x.IsOpenNew, ExcelHelper.GetColumnsName(new string[] { "IsOpenNew", "新窗口打开", "新窗口" }, isHastitle, columIndex++, dt), false, (rowNumber, columnName, val) => { return ExcelHelper.GetBool(val, false); }));
            ltOption.Add(DataTableToModelOption.Creat<PermissionsMenu, long>(x => x.Leveled, ExcelHelper.GetColumnsName(new string[] { "Leveled", "菜单级别", "菜单等级" }, isHastitle, columIndex++, dt), false, (rowNumber, columnName, val, isReqquired) => { return ExcelHelper.GetLong(val, true, long.MinValue, long.MaxValue, rowid, columnName, !isReqquired); }));
            ltOption.Add(DataTableToModelOption.Creat<PermissionsMenu, long>(x => x.PId, ExcelHelper.GetColumnsName(new string[] { "PId", "菜单序号", "排序", "序号" }, isHastitle, columIndex++, dt), true, (rowNumber, columnName, val, isReqquired) => { return ExcelHelper.GetLong(val, true, long.MinValue, long.MaxValue, rowid, columnName, !isReqquired); }));
            ltOption.Add(DataTableToModelOption.Creat<PermissionsMenu, long>(x => x.Count, ExcelHelper.GetColumnsName(new string[] { "Count", "下级菜单数量", "子菜单数量", "包含数量" }, isHastitle, columIndex++, dt), false, (rowNumber, columnName, val, isReqquired) => { return ExcelHelper.GetLong(val, true, long.MinValue, long.MaxValue, rowid, columnName, !isReqquired); }));
            ltOption.Add(DataTableToModelOption.Creat<PermissionsMenu, bool>(x => x.Status, ExcelHelper.GetColumnsName(new string[] { "Status", "状态", "菜单状态" }, isHastitle, columIndex++, dt), true, (rowNumber, columnName, val) => { return ExcelHelper.GetBool(val, false); }));
            ltOption.Add(DataTableToModelOption.Creat<PermissionsMenu, bool>(x => x.IsDisplay, ExcelHelper.GetColumnsName(new string[] { "IsDisplay", "显示", "显示状态" }, isHastitle, columIndex++, dt), true, (rowNumber, columnName, val) => { return ExcelHelper.GetBool(val, false); }));
            ltOption.Add(DataTableToModelOption.Creat<PermissionsMenu, bool>(x => x.IsVerify, ExcelHelper.GetColumnsName(new string[] { "IsVerify", "验证权限", "是否验证", "验证" }, isHastitle, columIndex++, dt), true, (rowNumber, columnName, val) => { return ExcelHelper.GetBool(val, false); }));
            // Dates are bounded by DateTime.MinValue and DateTime.MaxValue, the widest range the
            // type allows.
            ltOption.Add(DataTableToModelOption.Creat<PermissionsMenu, DateTime>(x => x.AddTime, ExcelHelper.GetColumnsName(new string[] { "AddTime", "添加时间", "创建时间" }, isHastitle, columIndex++, dt), false, (rowNumber, columnName, val, isReqquired) => { return ExcelHelper.GetDate(val, true, DateTime.MinValue, DateTime.MaxValue, rowid, columnName, !isReqquired); }));
            ltOption.Add(DataTableToModelOption.Creat<PermissionsMenu, string>(x => x.AddIp, ExcelHelper.GetColumnsName(new string[] { "AddIp", "添加IP", "创建IP" }, isHastitle, columIndex++, dt), false, (rowNumber, columnName, val, isReqquired) => { return ExcelHelper.GetString(val, 0, 50, rowid, columnName, !isReqquired); }));
            ltOption.Add(DataTableToModelOption.Creat<PermissionsMenu, DateTime>(x => x.LastTime, ExcelHelper.GetColumnsName(new string[] { "LastTime", "更新时间", "修改时间" }, isHastitle, columIndex++, dt), false, (rowNumber, columnName, val, isReqquired) => { return ExcelHelper.GetDate(val, true, DateTime.MinValue, DateTime.MaxValue, rowid, columnName, !isReqquired); }));
            ltOption.Add(DataTableToModelOption.Creat<PermissionsMenu, string>(x => x.LastIp, ExcelHelper.GetColumnsName(new string[] { "LastIp", "更新IP", "修改IP" }, isHastitle, columIndex++, dt), false, (rowNumber, columnName, val, isReqquired) => { return ExcelHelper.GetString(val, 0, 50, rowid, columnName, !isReqquired); }));
            ltOption.Add(DataTableToModelOption.Creat<PermissionsMenu, long>(x => x.WebInfoId, ExcelHelper.GetColumnsName(new string[] { "WebInfoId", "网站ID", "网站目录ID" }, isHastitle, columIndex++, dt), true, (rowNumber, columnName, val, isReqquired) => { return ExcelHelper.GetLong(val, true, long.MinValue, long.MaxValue, rowid, columnName, !isReqquired); }));

            // Checks every required option before any row is read. The message lists the
            // DataColumnName of each missing required field, joined by commas, and reports the
            // full row count.
            if (ltOption.Any(x => x.DataTableColumn == emptyColumn && x.IsRequired))
            {
                r.Set(false, 0, "数据列必须包含有[" + string.Join(",", ltOption.Where(x => x.DataTableColumn == emptyColumn && x.IsRequired).Select(x => x.DataColumnName)) + "]，请核对数据", dt.Rows.Count);
            }
            else
            {
                var errortmp = "";
                var IPP = IPUrlHelper.GetIP();
                var tim = TimeHelper.Now;
                // Rows are converted one at a time, and errors from every row are still collected
                // after the first failure.
                foreach (DataRow dr in dt.Rows)
                {
                    rowid++;
                    string errMsg = "";
                    var MenuSet = new PermissionsMenu();
                    foreach (var op in ltOption)
                    {
                        // Options without a column are skipped, leaving that property at its
                        // PermissionsMenu default. GetValue reports problems through errMsg, and a
                        // non-empty errMsg marks the row as failed.
                        if (op.DataTableColumn != emptyColumn)
                        {
                            MenuSet.Set(op.DataColumnName, op.GetValue(rowid, op.DataColumnName, dr[op.DataTableColumn], op.IsRequired, ref errMsg));
                        }
                        else if (op.IsRequired)
                        {
                            ExcelHelper.GetString(dr[op.DataTableColumn], 1, long.MaxValue, rowid, op.DataColumnName, ref errMsg, false);
                        }
                    }
                    // A row is kept only if it and every earlier row converted without error.
                    // Otherwise its message is appended to errortmp, so after one failure no later
                    // row reaches ltM.
                    if (errMsg == "" && errortmp == "")
                    {
                        ltM.Add(MenuSet);
                    }
                    else
                    {
                        errortmp += errMsg;
                    }
                }
                // Any collected error cancels the whole import, so nothing is saved and the result
                // carries the total row count.
                if (!string.IsNullOrWhiteSpace(errortmp))
                {
                    r.Set(false, 0, errortmp, dt.Rows.Count);
                }
                else if (PermissionsMenuServices.Excel(ltM, isOnlyAdd, isKeepIdentity))
                {
                    // The menu cache is cleared only after a successful save; on failure it is
                    // left untouched.
                    Lanravia.BLL.PermissionsMenuManager.RemoveCache();
                    // Both success and failure report how many records were handed to the save.
                    r.Set(true, 5003, "操作成功！", ltM.Count);
                }
                else
                {
                    r.Set(false, 5004, "操作失败！", ltM.Count);
                }
            }
            return r;
        }
    }
}
