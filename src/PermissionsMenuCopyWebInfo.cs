/*
 * Copies a site's permission menu onto a new site as a two-level tree. For 引用内容, only menus whose
 * CheckKey is in a fixed list are copied. Every other copy type copies all of them. Top-level
 * items are inserted one by one. Their direct children are pointed at the copied parent, retitled
 * for the new site's language, and inserted together at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lanravia
{
    public class PermissionsMenuCopyWebInfo : ICopyWebInfo
    {
        public override void Copy(WebInfo newWebInfo, WebInfo oldWebInfo)
        {
            if (newWebInfo.CopyWebType != Enum.CopyWebType.引用内容)
            {
                var list = BLL.PermissionsMenuManager.GetAllList(0, m => m.WebInfoId == oldWebInfo.ID, null, false);
                if (list != null && list.Count > 0)
                {
                    List<Models.PermissionsMenu> newlist = new List<Models.PermissionsMenu>();

                    // Only top-level items and their direct children are copied. Items nested
                    // deeper are not visited.
                    foreach (var item in list.Where(x => x.ParentId == 0))
                    {
                        var pmenu = item.CopyToModel<Models.PermissionsMenu>(new Models.PermissionsMenu());
                        pmenu.WebInfoId = newWebInfo.ID;
                        pmenu.WebInfo = newWebInfo;
                        // A child is kept only if its parent's insert reports success. Children of
                        // a failed parent are dropped.
                        if (DAL.PermissionsMenuServices.Insert(pmenu) > 0)
                        {
                            foreach (var model in list.Where(x => x.ParentId == item.ID))
                            {
                                var pmodel = model.CopyToModel<Models.PermissionsMenu>(new Models.PermissionsMenu());
                                // Only child titles are converted to the new site's language.
                                // Top-level titles are copied unchanged.
                                pmodel.Title = WebInfoManager.ConvertToLanguageString(newWebInfo.Language, pmodel.Title);
                                pmodel.WebInfoId = newWebInfo.ID;
                                pmodel.WebInfo = newWebInfo;
                                // This links the child to the new copy of its parent, not to the
                                // old site's parent ID.
                                pmodel.ParentId = pmenu.ID;
                                newlist.Add(pmodel);
                            }
                        }
                    }

                    if (newlist != null && newlist.Count > 0)
                    {
                        DAL.PermissionsMenuServices.Insert(newlist);
                    }
                }
            }
            else
            {
                // In this branch, a child is copied only when both its own key and its parent's
                // key appear in this list, because parents are drawn from the filtered rows.
                List<string> keyList = new List<string>() {"webset","webinfoedit",
                    "link","webinfolinklist","webinfolinkadd","webinfolinkedit","webinfolinkdelete"};

                var list = BLL.PermissionsMenuManager.GetAllList(0, m => keyList.Contains(m.CheckKey) && m.WebInfoId == oldWebInfo.ID, null, false);
                if (list != null && list.Count > 0)
                {
                    List<Models.PermissionsMenu> newlist = new List<Models.PermissionsMenu>();

                    foreach (var item in list.Where(x => x.ParentId == 0))
                    {
                        var pmenu = item.CopyToModel<Models.PermissionsMenu>(new Models.PermissionsMenu());
                        pmenu.WebInfoId = newWebInfo.ID;
                        pmenu.WebInfo = newWebInfo;
                        if (DAL.PermissionsMenuServices.Insert(pmenu) > 0)
                        {
                            foreach (var model in list.Where(x => x.ParentId == item.ID))
                            {
                                var pmodel = model.CopyToModel<Models.PermissionsMenu>(new Models.PermissionsMenu());
                                pmodel.Title = WebInfoManager.ConvertToLanguageString(newWebInfo.Language, pmodel.Title);
                                pmodel.WebInfoId = newWebInfo.ID;
                                pmodel.WebInfo = newWebInfo;
                                pmodel.ParentId = pmenu.ID;
                                newlist.Add(pmodel);
                            }
                        }
                    }

                    if (newlist != null && newlist.Count > 0)
                    {
                        DAL.PermissionsMenuServices.Insert(newlist);
                    }
                }
            }
        }
    }
}
