/*
 * Holds one spec group for the SKU table: a Key and a Title with a list of values, each carrying a
 * Checked flag. ISkuTableVueHelper.GetSpecData returns a list of these. Strings default to empty,
 * and Values defaults to an empty list.
 */
using System;
using System.Collections.Generic;

namespace Lanravia
{
    partial class UIContextBase
    {
        [Serializable]
        public class SpecDataVueModel
        {
            [Serializable]
            public class SpecDataVueItemModel
            {
                public bool Checked { get; set; }

                public string Value { get; set; } = String.Empty;
            }

            public SpecDataVueModel()
            {
            }

            public string Key { get; set; } = String.Empty;

            public string Title { get; set; } = String.Empty;

            public IList<UIContextBase.SpecDataVueModel.SpecDataVueItemModel> Values { get; set; } = new List<UIContextBase.SpecDataVueModel.SpecDataVueItemModel>();
        }
    }
}
