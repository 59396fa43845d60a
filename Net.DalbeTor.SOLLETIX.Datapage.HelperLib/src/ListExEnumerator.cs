using System;
using System.Collections.Generic;
using System.Collections;

namespace Net.DalbeTor.SOLLETIX.Datapage.HelperLib
{
	/// <summary>
	/// Enumerator of ListEx
	/// </summary>
	/// <typeparam name="T"></typeparam>
	internal class ListExEnumerator<T> : IEnumerator<T> where T : class
	{
		/// <summary>
		/// Count and the indexer are read live on each step. There is no version check, so changes
		/// made while enumerating are not detected.
		/// </summary>
		private ListEx<T> _wrapper;

		/// <summary>
		/// -1 means before the first element, so MoveNext must run before Current is read.
		/// </summary>
		private int _index = -1;

		/// <summary>
		/// Constructor of the class
		/// </summary>
		/// <param name="wrapper">The list to be wrapped.</param>
		public ListExEnumerator(ListEx<T> wrapper)
		{
			this._wrapper = wrapper;
		}

		/// <summary>
		/// Sets the enumerator to its initial position, which is before the first element in the collection.
		/// </summary>
		public void Reset()
		{
			// Only the index is rewound; the wrapped list is kept.
			this._index = -1;
		}

		/// <summary>
		/// Advances the enumerator to the next element of the collection.
		/// </summary>
		/// <returns>
		/// true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
		/// </returns>
		public bool MoveNext()
		{
			// Stops at Count - 1. With an empty list the first call returns false and the index
			// stays -1.
			if (_index >= _wrapper.Count - 1)
			{
				return false;
			}
			this._index++;
			return true;
		}

		/// <summary>
		/// Gets the current element in the collection.
		/// </summary>
		/// <value></value>
		/// <returns>The current element in the collection.</returns>
		/// <exception cref="T:System.InvalidOperationException">
		/// The enumerator is positioned before the first element of the collection or after the last element.
		/// </exception>
		public T Current
		{
			get { return _wrapper[_index]; }
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{

		}

		/// <summary>
		/// Gets the current element in the collection.
		/// </summary>
		/// <value></value>
		/// <returns>The current element in the collection.</returns>
		/// <exception cref="T:System.InvalidOperationException">
		/// The enumerator is positioned before the first element of the collection or after the last element.
		/// </exception>
		object IEnumerator.Current
		{
			get { return _wrapper[_index]; }
		}
	}
}
