/*
 * Test data source for an AJAX chosen-select widget. It builds its own API address and route, and
 * makes up pages of items instead of reading them from a store. GetChosenSelectAjaxList generates
 * limit items numbered from page*limit+1 and marks those whose value is in the selected list.
 * HasItem and HasItems recognise only the id 11, and GetTitleSelectedList turns a comma-separated
 * id list back into selected items.
 */
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.Http;

namespace Lanravia
{
    public class TestChosenSelectAjaxController : IChosenSelectAjaxHelper
    {
        /// <summary>
        /// 加载获取Api地址
        /// </summary>
        /// <returns>获取Api地址</returns>
        public override string GetApiUrl()
        {
            // The request item WebInfoSysPath fills the {SysPath} segment of the route from
            // GetRegUrl, and ApiParams, set through SetApiParams, becomes the query string. A
            // missing item leaves the segment empty.
            return "/selectapi/" + HttpContext.Current.Items["WebInfoSysPath"]?.ToString() + "TestChosenSelectAjax?" + ApiParams;
        }

        /// <summary>
        /// 注册Api路由前缀KeyValuePair.Key,名称KeyValuePair.Value
        /// </summary>
        /// <returns>Api路由前缀</returns>
        public override KeyValuePair<string, string> GetRegUrl()
        {
            // Key is the route template and Value the route name.
            return new KeyValuePair<string, string>("selectapi/{SysPath}TestChosenSelectAjax", "TestChosenSelectAjax");
        }

        /// <summary>
        /// 加载列表
        /// </summary>
        /// <param name="webId">站点ID</param>
        /// <param name="keyWord">关键字</param>
        /// <param name="selected">已选Key</param>
        /// <param name="page">页码</param>
        /// <param name="limit">条数</param>
        /// <returns></returns>
        [HttpGet]
        [ApiAdminValidate("")]
        [Description("获取测试列表")]
        public override ResultModel GetChosenSelectAjaxList(long webId, string keyWord = "", IList<ChosenSelectAjaxModel> selected = null, int page = 1, int limit = 10)
        {
            // Page numbers or limits of zero or less fall back to page 1 and 10 items.
            if (page <= 0) page = 1;
            if (limit <= 0) limit = 10;
            //初始化加载路由参数，避免产生404
            SetApiParams((HttpContext.Current?.Request.Params.ToString() ?? "").Split('&').FirstOrDefault()??"");

            if (string.IsNullOrEmpty(keyWord))
            {
                keyWord = "";
            }
            if (selected == null)
            {
                selected = new List<ChosenSelectAjaxModel>();
            }

            var result = new ResultModel("gtjsdf");
            var list = new List<ChosenSelectAjaxModel>();
            // Values start at page*limit+1, so page 1 with limit 10 yields 11 to 20, not 1 to 10;
            // that first item, 11, is the id that HasItem recognises.
            for (var i = 1; i <= limit; i++)
            {
                list.Add(new ChosenSelectAjaxModel
                {
                    value = (page * limit + i).ToString() ?? "",
                    name = keyWord + "__" + (page * limit + i).ToString(),
                    selected = (selected.FirstOrDefault(m => m.value == ((page * limit + i).ToString() ?? ""))) != null,
                    disabled = false
                });
            }
            // total is the item count times ten (a limit of 10 gives 100), and pageSize is fixed
            // at 10 whatever limit was requested.
            return result.Set(true, 0, "加载成功！", new ChosenSelectAjaxResultModel() { total = list.Count * 10, pageSize = 10, data = list }, false);

        }

        /// <summary>
        /// 判断是否有该ID列表
        /// </summary>
        /// <param name="IdList">Id列表，以,分隔</param>
        /// <returns>是否有</returns>
        public override bool HasItems(string IdList)
        {
            // This is a substring test on the raw string, so "110,5" or "211" also returns true.
            if (IdList.Contains("11"))
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// 判断是否有该ID列表
        /// </summary>
        /// <param name="Id">Id</param>
        /// <returns>是否有</returns>
        public override bool HasItem(string Id)
        {
            // Only an exact match of "11" returns true.
            if (Id == "11")
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// 获取已选中项目列表
        /// </summary>
        /// <param name="IdList">Id列表</param>
        /// <returns></returns>
        public override IList<ChosenSelectAjaxModel> GetTitleSelectedList(string IdList)
        {

            // Null or empty input gives null, not an empty list.
            if (string.IsNullOrEmpty(IdList))
            {
                return null;
            }
            var result = new List<ChosenSelectAjaxModel>();
            // Pieces are used without trimming, so "11, 12" yields the values "11" and " 12", and
            // an empty piece, as in "11,,12", also becomes an item.
            foreach (var item in IdList.Split(','))
            {
                result.Add(new ChosenSelectAjaxModel()
                {
                    value = item,
                    name = "__" + item,
                    selected = true,
                    disabled = false
                });
            }
            return result;
        }
    }
}
