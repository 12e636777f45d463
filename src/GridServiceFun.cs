/*
 * Holds a server-side callback as an untyped delegate and calls it back with a typed argument.
 */
using System;

namespace Lanravia
{
    public class GridServiceFun
    {
        private Delegate ServiceFun;
        public GridServiceFun(Delegate serviceFun)
        {
            ServiceFun = serviceFun;
        }
        public delegate object ServiceExeFun<T>(T obj);
        public static GridServiceFun Creat<T>(ServiceExeFun<T> serviceFun)
        {
            return new GridServiceFun(serviceFun);
        }
        /// <summary>
        /// T must match the T used in Creat, or the cast throws InvalidCastException; a null
        /// delegate gives null.
        /// </summary>
        public object Invoke<T>(T obj)
        {
            if (ServiceFun != null)
            {
                return ((ServiceExeFun<T>)ServiceFun)(obj);
            }
            return null;
        }
    }
}
