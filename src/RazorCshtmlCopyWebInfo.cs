/*
 * Copies one site's RazorCshtml rows to a new site, as part of a site copy.
 */
namespace Lanravia
{
    public class RazorCshtmlCopyWebInfo : ICopyWebInfo
    {
        public override void Copy(WebInfo newWebInfo, WebInfo oldWebInfo)
        {
            // Runs only for the 复制内容 and 同步添加 copy types. For any other type, no views are copied.
            if (newWebInfo.CopyWebType == Enum.CopyWebType.复制内容 || newWebInfo.CopyWebType == Enum.CopyWebType.同步添加)
            {
                var data = BLL.RazorCshtmlManager.GetAllList(0, m => m.WebInfoId == oldWebInfo.ID, null, false);
                if (data != null && data.Count > 0)
                {
                    var newList = new System.Collections.Generic.List<Models.RazorCshtml>();
                    foreach (var item in data)
                    {
                        var copy = item.CopyToModel<Models.RazorCshtml>(new Models.RazorCshtml());
                        copy.WebInfoId = newWebInfo.ID;
                        copy.WebInfo = newWebInfo;
                        newList.Add(copy);
                    }

                    // All copies, each pointed at the new site's ID, are inserted in one batch
                    // call.
                    DAL.RazorCshtmlServices.Insert(newList);
                }
            }
        }
    }
}
