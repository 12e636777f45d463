/*
 * Rewrites the file references held in WebInfo records using the base class's ChangeFilePath and
 * ChangeHtml, and reports how many rewrites succeeded and failed. Change reads the list from
 * WebInfoManager.GetAllList and converts Logo and MobileLogo when they are set and do not already
 * start with the upload root URL. It passes FooterHtml through ChangeHtml and adds that call's own
 * success and fail counts. It then saves the whole list and clears the manager cache.
 */
using Lanravia.BLL;
using Lanravia.DAL;
using System.Collections.Generic;

namespace Lanravia.BLL
{
    public class WebInfoUploadFileChange : UploadFileChange
    {
        public override (long success, long fail) Change()
        {
            long success = 0, fail = 0;
            string rootUrl = UploadHelper.FileUpload.GetRootUrl();

            //1 .查询数据
            IList<WebInfo> list = WebInfoManager.GetAllList(0, null, null, false);

            // A null or empty list skips both the save and the cache removal, and (0, 0) is
            // returned.
            if (list != null && list.Count > 0)
            {
                //2.进行转换
                foreach (var item in list)
                {
                    // Paths already under rootUrl are skipped and counted as neither success nor
                    // fail, so running Change again leaves them alone.
                    if (!string.IsNullOrWhiteSpace(item.Logo) && !item.Logo.StartsWith(rootUrl))
                    {
                        var changeRes = ChangeFilePath(item.Logo, Lanravia.Enum.UploadType.image, item.ID);
                        if (changeRes.Item1)
                        {
                            // A record's field is replaced only on success; on failure the old
                            // path stays, and the record is still saved with the rest of the list.
                            item.Logo = changeRes.Item2;
                            success++;
                        }
                        else
                        {
                            fail++;
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(item.MobileLogo) && !item.MobileLogo.StartsWith(rootUrl))
                    {
                        var changeRes = ChangeFilePath(item.MobileLogo, Lanravia.Enum.UploadType.image, item.ID);
                        if (changeRes.Item1)
                        {
                            item.MobileLogo = changeRes.Item2;
                            success++;
                        }
                        else
                        {
                            fail++;
                        }
                    }
                    // Footer HTML is not filtered by rootUrl; ChangeHtml returns (success count,
                    // fail count, new html), and the new html is always written back.
                    if (!string.IsNullOrWhiteSpace(item.FooterHtml))
                    {
                        var changeRes = ChangeHtml(item.FooterHtml, item.ID);
                        item.FooterHtml = changeRes.Item3;
                        success += changeRes.Item1;
                        fail += changeRes.Item2;
                    }
                }
                //3.将转换之后的数据保存到数据库
                WebInfoServices.UpdateList(list);
                // The cache is cleared after the update so that later reads do not serve the old
                // paths.
                WebInfoManager.RemoveCache();
            }

            return (success, fail);
        }
    }
}
