/*
 * A read-only dictionary view over one window of a line data source: view key k maps to source key
 * k + Start. Each lookup first checks that the key lies within the view's range and then asks
 * DataSource with the shifted key. Members that would change the view do nothing, and IsReadOnly
 * reports true. Enumeration walks every index from 0 to End - Start and reads each value through
 * the indexer, so an index the source lacks comes back as null. Count is computed on first use and
 * then cached.
 */
using System.Collections;
using System.Collections.Generic;

namespace Formula
{
	public class DataView : IDictionary<int, LineData>
	{
		DataViewInfo DataViewInfo = null;

		public ILineDataSource DataSource { get; internal set; }

		public DataView(ILineDataSource dataSource, DataViewInfo viewInfo)
		{
			this.DataSource = dataSource;
			this.DataViewInfo = viewInfo;
		}

		public int Start
		{
			get
			{
				// -1 means the view has no range information; End does the same.
				return this.DataViewInfo != null ? this.DataViewInfo.Start : -1;
			}
		}

		public int End
		{
			get
			{
				return this.DataViewInfo != null ? this.DataViewInfo.End : -1;
			}
		}

		private bool IsValid(int key)
		{
			if (this.DataViewInfo == null)
				return false;
			
			// Valid keys run from 0 to End - Start inclusive: with Start 100 and End 104, keys 0
			// to 4 are valid, and key 4 reads source entry 104.
			return key >= 0 && key < (this.DataViewInfo.End - this.DataViewInfo.Start + 1);
		}

		/// <summary>
		/// Cache for Count; -1 means it has not been computed yet.
		/// </summary>
		int _Count = -1;

		public void Add(int key, LineData value)
		{
		}

		public bool ContainsKey(int key)
		{
			if (!IsValid(key))
				return false;

			return DataSource.ContainsKey(key + this.DataViewInfo.Start);
		}

		public ICollection<int> Keys
		{
			get
			{
				List<int> res = new List<int>();

				// Built by enumeration, so the list holds every index in the range even when the
				// source has no entry for it.
				foreach(KeyValuePair<int,LineData> p in this)
				{
					res.Add(p.Key);
				}

				return res;
			}
		}

		public ICollection<LineData> Values
		{
			get
			{
				List<LineData> res = new List<LineData>();

				foreach (KeyValuePair<int, LineData> p in this)
				{
					res.Add(p.Value);
				}

				return res;
			}
		}

		public bool Remove(int key)
		{
			return false;
		}

		public bool TryGetValue(int key, out LineData value)
		{
			value = null;

			if (!IsValid(key))
				return false;

			return DataSource.TryGetValue(key + this.DataViewInfo.Start, out value);
		}

		public LineData this[int key]
		{
			get
			{
				LineData res = null;
				
				// A failed lookup leaves res null, so an out-of-range or missing key returns null
				// instead of throwing; the setter below ignores assignments.
				TryGetValue(key, out res);

				return res;
			}
			set
			{
			}
		}

		public void Add(KeyValuePair<int, LineData> item)
		{
		}

		public void Clear()
		{
		}

		public bool Contains(KeyValuePair<int, LineData> item)
		{
			if (!IsValid(item.Key))
				return false;

			// Only the key is checked; the value in item is not compared.
			return DataSource.ContainsKey(item.Key + this.DataViewInfo.Start);
		}

		public void CopyTo(KeyValuePair<int, LineData>[] array, int arrayIndex)
		{
		}

		public int Count
		{
			get
			{
				if (_Count < 0)
					_Count = this.DataViewInfo.End - this.DataViewInfo.Start + 1;

				return _Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return true;
			}
		}

		public bool Remove(KeyValuePair<int, LineData> item)
		{
			return false;
		}

		public IEnumerator<KeyValuePair<int, LineData>> GetEnumerator()
		{
			return new DataViewEnumerator(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new DataViewEnumerator(this);
		}


		private class DataViewEnumerator : IEnumerator<KeyValuePair<int, LineData>>
		{
			DataView DataView;

			public DataViewEnumerator(DataView dataView)
			{
				this.DataView = dataView;
			}

			int index = -1;

			public KeyValuePair<int, LineData> Current
			{
				get
				{
					// The pair's key is the view index, and its value comes through the indexer,
					// so it may be null.
					return new KeyValuePair<int, LineData>(index, this.DataView[index]);
				}
			}

			public void Dispose()
			{
			}

			object IEnumerator.Current
			{
				get { return this.DataView[index]; }
			}

			public bool MoveNext()
			{
				if (this.DataView.DataViewInfo == null)
					return false;

				index++;
				// Moves before testing, so the first call goes from -1 to 0, and an empty range
				// returns false at once.
				return index >= 0 && index < (this.DataView.DataViewInfo.End - this.DataView.DataViewInfo.Start + 1);
			}

			public void Reset()
			{
				index = -1;
			}
		}
	}
}
