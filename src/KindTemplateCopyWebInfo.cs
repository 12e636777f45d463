/*
 * Copies one site's KindTemplate rows to a new site, as part of a site copy.
 */
namespace Lanravia
{
    public class KindTemplateCopyWebInfo : ICopyWebInfo
    {
        public override void Copy(WebInfo newWebInfo, WebInfo oldWebInfo)
        {
            // Runs only for the 复制内容 and 同步添加 copy types. For any other type, no templates are
            // copied.
            if (newWebInfo.CopyWebType == Enum.CopyWebType.复制内容 || newWebInfo.CopyWebType == Enum.CopyWebType.同步添加)
            {
                var data = BLL.KindTemplateManager.GetAllList(0, m => m.webinfoId == oldWebInfo.ID, null, false);
                if (data != null && data.Count > 0)
                {
                    var newList = new System.Collections.Generic.List<Models.KindTemplate>();
                    foreach (var item in data)
                    {
                        var copy = item.CopyToModel<Models.KindTemplate>(new Models.KindTemplate());
                        copy.webinfoId = newWebInfo.ID;
                        copy.WebInfo = newWebInfo;
                        newList.Add(copy);
                    }

                    // All copies, each pointed at the new site's ID, are inserted in one batch
                    // call.
                    DAL.KindTemplateServices.Insert(newList);
                }
            }
        }
    }
}
