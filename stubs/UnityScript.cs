// Stand-in for the UnityScript runtime: its dynamic Array and the late-bound calls of converted
// UnityScript code, handing on to Boo.Lang's RuntimeServices.
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
    public class Array : IEnumerable
    {
        readonly List<object> items = new List<object>();

        /// <summary>
        /// Length and the indexer are read-only in this stub, unlike UnityScript's Array, where
        /// assigning length resizes the array and indexed elements can be assigned.
        /// </summary>
        public int length => items.Count;
        public object this[int index] => items[index];

        public void Add(object value) => items.Add(value);
        public void RemoveAt(int index) => items.RemoveAt(index);
        public void Clear() => items.Clear();

        public object Pop()
        {
            object last = items[items.Count - 1];
            items.RemoveAt(items.Count - 1);
            return last;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();

        public static implicit operator Array(System.Array array)
        {
            var result = new Array();
            foreach (object item in array) result.Add(item);
            return result;
        }
    }

    public static class UnityRuntimeServices
    {
        public static object Invoke(object target, string name, object[] args, Type scriptBaseType) => RuntimeServices.Invoke(target, name, args);
        public static object GetProperty(object target, string name) => RuntimeServices.GetProperty(target, name);

        // Writes a changed value-type copy back to the member it came from; references need nothing.
        public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
        {
            foreach (var change in changes)
                if (change is MemberValueTypeChange m && m.value != null && m.value.GetType().IsValueType)
                    RuntimeServices.SetProperty(m.target, m.member, m.value);
        }

        public class ValueTypeChange { }

        public class MemberValueTypeChange : ValueTypeChange
        {
            internal readonly object target, value;
            internal readonly string member;

            public MemberValueTypeChange(object target, string member, object value)
            {
                this.target = target;
                this.member = member;
                this.value = value;
            }
        }
    }
}
