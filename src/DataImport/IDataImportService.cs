/*
 * Base for spreadsheet imports: Import checks the uploaded file and reads it into a DataTable, and
 * a subclass's ImportData turns the rows into records. The outcome is reported through a
 * ResultModel. Import stops with code 1000 when the file is missing, 1001 when it cannot be read,
 * and 1002 when it has no rows. Only after all three checks pass does ImportData run, and the
 * result it returns replaces the one built here.
 */
using Lanravia.BLL;
using Lanravia.Models;
using HtmlAgilityPack;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Sockets;
using System.Web;

namespace Lanravia.DataImport
{
    public abstract class IDataImportService
    {
        public abstract ResultModel ImportData(ResultModel result, DataTable dt, bool isHastitle, bool isOnlyAdd, bool isKeepIdentity, PermissionsAdmin admin);
        public ResultModel Import(string filePath, bool isHastitle, bool isOnlyAdd, bool isKeepIdentity)
        {
            var r = new ResultModel(Name);

            if (!FileHelper.IsExist(FileHelper.MapPath(filePath)))
            {
                r.Set(false, 1000, "未找到该上传文件！");
            }
            else
            {
                var Excel = ExcelHelper.ExcelIn(filePath, isHastitle);
                if (Excel.success)
                {
                    r.Set(Name);
                    var dt = Excel.content.Item2;
                    if (dt == null || dt.Rows == null || dt.Rows.Count < 1)
                    {
                        r.Set(false, 1002, "文件中未包含数据！");
                    }
                    else
                    {
                        // The principal can be null, in which case ImportData receives a null
                        // admin.
                        var pr = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
                        r = ImportData(r, dt, isHastitle, isOnlyAdd, isKeepIdentity, pr?.UserModel);
                    }
                }
                else
                {
                    r.Set(false, 1001, "文件读取失败！");
                }
            }
            return r;
        }
        public virtual string Name { get; } = string.Empty;
    }
}
