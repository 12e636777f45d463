/*
 * Forces a garbage collection and always reports success with a fixed message.
 */
using Lanravia.BLL;
using System;
using System.Collections.Generic;

namespace Lanravia
{
    public class ClearMemoryJobTask : IMySubmitJob
    {
        public KeyValuePair<bool, string> Execute(string json = null)
        {
            GC.Collect();
            return new KeyValuePair<bool, string>(true, "强制回收内存！");
        }
    }
}
