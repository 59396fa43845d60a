using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Net.DalbeTor.SOLLETIX.Datapage.HelperLib
{
    /// <summary>
    /// A list enumerated through ListExEnumerator, which reads Count and the indexer on each step.
    /// </summary>
    public class ListEx<T> : Collection<T>, IEnumerable<T> where T : class
    {
        public new IEnumerator<T> GetEnumerator()
        {
            return new ListExEnumerator<T>(this);
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
