/*
 * Returns the one file a drag feature needs: the Tdrag script under the shared script root, tagged
 * as JavaScript in a new dictionary on each call.
 */
using System;

namespace Lanravia
{
    public class TdragHelper
    {
        private static string PublicScriptPath = Common.GetRootDirectory() + Common.ScriptPath;
        public static MyDictionary<string, Lanravia.Enum.ScriptType> GetRequiredScriptList()
        {
            var list = new MyDictionary<string, Lanravia.Enum.ScriptType>();
            //拖动js
            list.Add(PublicScriptPath + "js/Tdrag/Tdrag.js", Lanravia.Enum.ScriptType.javascript);
            return list;
        }
    }
}
