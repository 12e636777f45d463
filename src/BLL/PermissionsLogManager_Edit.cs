/*
 * Builds the admin operation log grid and writes records to the PermissionsLog table. GetGrid
 * creates a paged grid with seven display columns. It adds a bulk delete button only when the
 * signed-in admin passes the PermissionsLogDelete menu check, then appends search fields whose
 * drop-down options come from the two dictionary helpers. Both Insert overloads fill a
 * PermissionsLog with the current time and request IP, pass it to PermissionsLogServices.Insert,
 * and turn the returned ID into a ResultModel.
 */
using System;
using System.Collections.Generic;
using System.Web;
using static Lanravia.UIContextBase;
using Lanravia.DAL;
using Lanravia.Models;

namespace Lanravia.BLL
{
    /// <summary>
    /// 管理员操作日志表管理类
    /// </summary>
    public partial class PermissionsLogManager
    {
        /// <summary>
        /// Shared by both halves of this partial class, including DeleteList's ResultModel; the
        /// grid name becomes PermissionsLogList and the delete permission and action key becomes
        /// PermissionsLogDelete.
        /// </summary>
        private static string Command = "PermissionsLog";

        public static FlexiGrid GetGrid()
        {
            // Fetched once, before the columns are built, so the type column's closure looks up
            // each row's code in this one dictionary instead of fetching the list again for every
            // row.
            MyDictionary<string, string> typeList = GetPermissionsLogTypeDictionary();
            var grid = UIContextBase.SimpleGrid(Command + "List")
                .SetUsePager(true)

 
          .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<PermissionsLog>(m =>
          {
              return m.ID;
          }),
            false //noSort
            , "left" //headelAlign --left center right
            , 50//width
            , false //hide
            , false//noHide
            , ""//nohidden
            ))

      .AddGridColumn(new GridColumn("管理员", "Name", GridServiceFun.Creat<PermissionsLog>(m =>
      {
          return m.Name;
      }),
        false //noSort
        , "left" //headelAlign --left center right
        , 100//width
        , false //hide
        , false//noHide
        , ""//nohidden
        ))
      .AddGridColumn(new GridColumn("用户名", "AdminName", GridServiceFun.Creat<PermissionsLog>(m =>
      {
          return m.AdminName;
      }),
        false //noSort
        , "left" //headelAlign --left center right
        , 100//width
        , false //hide
        , false//noHide
        , ""//nohidden
        ))

      .AddGridColumn(new GridColumn("操作类型", "PermissionsLogType", GridServiceFun.Creat<PermissionsLog>(m =>
      {
          // Shows the display text for the row's type code from typeList, passing an empty string
          // as the fallback argument.
          return typeList.GetStringValue(m.PermissionsLogType, "");
      }),
        false //noSort
        , "left" //headelAlign --left center right
        , 100//width
        , false //hide
        , false//noHide
        , ""//nohidden
        ))


      .AddGridColumn(new GridColumn("操作", "Description", GridServiceFun.Creat<PermissionsLog>(m =>
       {
           return m.Description;
       }),
        false //noSort
        , "left" //headelAlign --left center right
        , 300//width
        , false //hide
        , false//noHide
        , ""//nohidden
        ))
        .AddGridColumn(new GridColumn("操作时间", "AddTime", GridServiceFun.Creat<PermissionsLog>(m =>
        {
            return TimeHelper.FormatTime(m.AddTime);
        }),
          false //noSort
          , "center" //headelAlign --left center right
          , 120//width
          , false //hide
          , false//noHide
          , ""//nohidden
          ))
        .AddGridColumn(new GridColumn("操作IP", "AddIp", GridServiceFun.Creat<PermissionsLog>(m =>
        {
            return m.AddIp;
        }),
            false //noSort
            , "center" //headelAlign --left center right
            , 100//width
            , false //hide
            , false//noHide
            , ""//nohidden
            ));


            // With no signed-in admin, no user model, or a failed PermissionsLogDelete menu check,
            // no delete button is added; the search fields below are still added either way.
            var currentAdmin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (currentAdmin != null && currentAdmin.UserModel != null && AdminHelper.CheckMenus(currentAdmin.UserModel, Command + "Delete").success)
            {
                // Uses the same PermissionsLogDelete key for the button's action as for the
                // permission check above.
                grid.AddGridButton(new GridButton("ApiManager", Lanravia.Enum.GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "));
            }
            // Calls GetPermissionsLogTypeDictionary a second time instead of reusing typeList; the
            // admin drop-down is keyed by the admin ID as a string.
            grid.AddGridSearch(new GridSearch(Lanravia.Enum.DoNetControl.ChosenSelect, false, "PermissionsLogType", "操作类型", "", 0, GetPermissionsLogTypeDictionary(), ""))
                .AddGridSearch(new GridSearch(Lanravia.Enum.DoNetControl.TextBox, true, "AdminName", "用户名", "", 100, "", ""))
                .AddGridSearch(new GridSearch(Lanravia.Enum.DoNetControl.TextBox, true, "Name", "姓名", "", 100, "", ""))
                .AddGridSearch(new GridSearch(Lanravia.Enum.DoNetControl.DateTimeBox, true, "MinTime", "开始时间", "", 120, "", ""))
                .AddGridSearch(new GridSearch(Lanravia.Enum.DoNetControl.DateTimeBox, true, "MaxTime", "结束时间", "", 120, "", ""))
                .AddGridSearch(new GridSearch(Lanravia.Enum.DoNetControl.ChosenSelect, true, "PermissionsAdminId", "请选择管理员", "", 0, GetPermissionsAdminDictionary(), ""))
                ;
            return grid;
        }

        /// <summary>
        /// Maps each admin ID, as text, to the admin's name, using the cached admin list; a null or
        /// empty list yields an empty dictionary.
        /// </summary>
        public static Dictionary<string, string> GetPermissionsAdminDictionary()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            IList<PermissionsAdmin> list = PermissionsAdminManager.GetAllListByCache();
            if (list != null && list.Count > 0)
            {
                foreach (PermissionsAdmin item in list)
                {
                    // Duplicate IDs keep the first admin's name, because Dictionary.Add would
                    // throw on a repeated key; two cached entries with ID 7 leave only the first
                    // entry's name.
                    if (!dic.ContainsKey(item.ID.ToString()))
                    {
                        dic.Add(item.ID.ToString(), item.Name);
                    }
                }
            }
            return dic;
        }

        /// <summary>
        /// 获取日志操作类型
        /// </summary>
        /// <returns></returns>
        public static MyDictionary<string, string> GetPermissionsLogTypeDictionary()
        {
            // Supplies the options for both the type column and the type search field.
            return PermissionsActionTypeManager.GetList();
        }

        /// <summary>
        /// 添加日志
        /// </summary>
        /// <returns></returns>
        public static ResultModel Insert(object adminLogType, long adminId, string userName, string name, string description)
        {
            ResultModel result = new ResultModel(Command);
            // adminLogType accepts any object and is stored as its ToString text, so an enum value
            // is saved by its name; null becomes an empty string, and this overload always leaves
            // Data empty.
            var model = new PermissionsLog()
            {
                PermissionsLogType = adminLogType?.ToString() ?? "",
                AdminId = adminId,
                AdminName = userName,
                Name = name,
                Description = description,
                Data = "",
                AddTime = TimeHelper.Now,
                AddIp = IPUrlHelper.GetIP(),
            };
            // The service's return value is taken as the new record ID; any value not above zero
            // counts as a failed insert.
            model.ID = PermissionsLogServices.Insert(model);

            if (model.ID > 0)
            {
                // On success, the saved model with its new ID is attached to the result.
                result.Set(true, 1000, "日志记录成功！", model);
            }
            else
            {
                result.Set(false, 1001, "日志记录失败！", null);
            }
            return result;
        }

        /// <summary>
        /// Builds the same record, with data stored as JSON in Data, and returns the same codes,
        /// 1000 and 1001, as the non-generic Insert.
        /// </summary>
        public static ResultModel Insert<T>(object adminLogType, long adminId, string userName, string name, string description, T data) where T : class
        {
            ResultModel result = new ResultModel(Command);
            var model = new PermissionsLog()
            {
                PermissionsLogType = adminLogType?.ToString() ?? "",
                AdminId = adminId,
                AdminName = userName,
                Name = name,
                Description = description,
                Data = data == null ? "" : JsonHelper.ToJsonString(data),
                AddTime = TimeHelper.Now,
                AddIp = IPUrlHelper.GetIP(),
            };
            model.ID = PermissionsLogServices.Insert(model);

            if (model.ID > 0)
            {
                result.Set(true, 1000, "日志记录成功！", model);
            }
            else
            {
                result.Set(false, 1001, "日志记录失败！", null);
            }
            return result;
        }

    }
}
