/*
 * Two-value struct with value equality, so a pair can be returned or used as a dictionary key
 * without allocating.
 */
using System.Linq.Expressions;
using System;
using System.Linq;

namespace Lanravia
{
    /// <summary>
    /// 架构函式传回多重值
    /// C# 4.0 有內建 Tuple 方式進行多重回傳 但此為複參考型別 所以此函式為 struct Tuple
    /// </summary>
    /// <typeparam name="TFirst">型別1 可為null</typeparam>
    /// <typeparam name="TSecond">型別2 可為null</typeparam>
    internal struct StructTuple<TFirst, TSecond> : IEquatable<StructTuple<TFirst, TSecond>>
    {
        public TFirst First { get; private set; }
        public TSecond Second { get; private set; }

        public StructTuple(TFirst first, TSecond second) : this()
        {
            this.First = first;
            this.Second = second;
        }

        public bool Equals(StructTuple<TFirst, TSecond> obj)
        {
            // XOR is true when exactly one side is null, and then the pairs differ.
            if (First == null ^ obj.First == null) { return false; }
            // Reference identity is tested first and Equals is called only when First is not null.
            if ((!object.ReferenceEquals(First, null)) && (!object.ReferenceEquals(First, obj.First)) && (!First.Equals(obj.First))) { return false; }
            if (Second == null ^ obj.Second == null) { return false; }
            if ((!object.ReferenceEquals(Second, null)) && (!object.ReferenceEquals(Second, obj.Second)) && (!Second.Equals(obj.Second))) { return false; }
            return true;
        }

        public override bool Equals(object obj)
        {
            return obj is StructTuple<TFirst, TSecond> ? Equals((StructTuple<TFirst, TSecond>)obj) : false;
        }

        public override int GetHashCode()
        {
            int k1 = (First == null ? 0 : First.GetHashCode());
            int k2 = (Second == null ? 0 : Second.GetHashCode());
            // (k1 << 5) + k1 is k1 * 33, which is then XORed with k2; e.g. k1 = 2 and k2 = 1 give
            // 66 ^ 1 = 67.
            return ((k1 << 5) + k1) ^ k2; // Hash5-XOR
        }
    }
}
