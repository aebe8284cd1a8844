// Stand-in for UnityScript's Array (UnityScript.Lang), a list of boxed values; it is not served
// by NuGet.
using System.Collections;

namespace UnityScript.Lang
{
    public class Array
    {
        readonly ArrayList items = new ArrayList();

        // Setting past the end grows the array, as in UnityScript.
        public object this[int index]
        {
            get { return items[index]; }
            set
            {
                while (items.Count <= index) items.Add(null);
                items[index] = value;
            }
        }

        public int length { get { return items.Count; } }
        public void Add(object value) { items.Add(value); }
        public void sort() { items.Sort(); }
    }
}
