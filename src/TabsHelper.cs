/*
 * Lists the files a tabs widget needs: the KandyTabs script, plus its stylesheet unless isHasCss
 * is false. Each path is prefixed with the shared script root and tagged with its type.
 */
using System;

namespace Lanravia
{
    public class TabsHelper
    {
        private static string PublicScriptPath = Common.GetRootDirectory() + Common.ScriptPath;

        public static MyDictionary<string, Lanravia.Enum.ScriptType> GetRequiredScriptList(bool isHasCss = true)
        {
            var list = new MyDictionary<string, Lanravia.Enum.ScriptType>();
            //tabs
            list.Add(PublicScriptPath + "js/KandyTabs/KandyTabs.js", Lanravia.Enum.ScriptType.javascript);
            if (isHasCss)
            {
                list.Add(PublicScriptPath + "js/KandyTabs/KandyTabs.css", Lanravia.Enum.ScriptType.css);
            }
            return list;
        }
    }
}
