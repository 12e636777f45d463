/*
 * Abstract API-controller base that a SKU table form control relies on. Implementations supply the
 * table configuration, the spec lists and spec data, the upload endpoint and its URL, and the
 * parsing and verification of posted SKU rows.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Http;

namespace Lanravia
{
    partial class UIContextBase
    {
        public abstract class ISkuTableVueHelper : Lanravia.Models.MyApiController
        {
            public virtual UIContextBase.SkuTableVueConfig SkuTableConfig { get; protected set; }
            public virtual long SpecLength { get; set; } = 50;

            public virtual bool RowSpan { get; protected set; } = true;

            public abstract ValueTuple<string, string> UploadUrl();

            [HttpPost]
            [Lanravia.Models.ApiAdminValidate("", false)]
            public abstract ResultModel Upload(long webId);

            public abstract Dictionary<string, string> CreatSpecList();

            public abstract IList<UIContextBase.SpecDataVueModel> GetSpecData(List<SkuTableVueModel> values = null);

            /// <summary>
            /// SkuTableVue.CheckValue passes the posted string here and hands the result to Verify.
            /// </summary>
            public abstract List<SkuTableVueModel> GetValue(string value);

            public abstract bool Verify(List<SkuTableVueModel> data);
        }
    }
}
