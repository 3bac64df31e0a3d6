// Stand-in for Unity's script runtime (UnityScript), which the engine supplies.
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items;
        public Array(params object[] values) { items = new List<object>(values); }
        public object this[int index] { get { return items[index]; } set { items[index] = value; } }
    }
}
