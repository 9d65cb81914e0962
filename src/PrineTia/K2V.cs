/*
 * Keeps an ordered list of values in a growable array, where each entry can carry an optional key
 * and name, and acts as its own one-pass enumerator over those values. Add appends an entry and
 * remembers it as the last one, so chained Keyed and Named calls can tag it without a search;
 * every other lookup scans linearly. Removal shifts later entries down and renumbers them, and
 * ReSize grows or shrinks the array in fixed steps around each change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace PrineTia
{
	public class K2V<T> : IDisposable, IEnumerator<T>, IEnumerator
	{
		/// <summary>
		/// Capacity rules for ReSize: grow by C_ADD_LEN when fewer than C_BLOCK_LEN slots are free,
		/// and shrink by C_BLOCK_LEN when more than C_ADD_LEN are free.
		/// </summary>
		private const int C_BLOCK_LEN = 4;
		private const int C_ADD_LEN = 8;

		/// <summary>
		/// Number of live entries; slots from this index up are unused.
		/// </summary>
		private int _pos = 0;

		/// <summary>
		/// Enumeration cursor; -1 means before the first entry, as after Reset.
		/// </summary>
		private int _index = -1;
		private int _length = C_BLOCK_LEN;
		/// <summary>
		/// Entry from the latest Add, used by Keyed and Named as a shortcut; a removed entry is
		/// cleared but stays here.
		/// </summary>
		private Value _curValue;
		private Value[] _values = new Value[C_BLOCK_LEN];

		private readonly object _lock = new object();

		public K2V()
		{

		}

		public int Count
		{
			get { return _pos; }
		}

		public T Current
		{
			get;
			protected set;
		}

		object IEnumerator.Current
		{
			get
			{
				return Current;
			}
		}

		public void Dispose()
		{
			Reset();
		}

		/// <summary>
		/// Count is read on every step, so entries added during enumeration are seen; past the end
		/// Current becomes default(T).
		/// </summary>
		public bool MoveNext()
		{
			var res = (++_index < _pos);

			Current = res ? _values[_index].value : default(T);
			return res;
		}

		public void Reset()
		{
			Current = default(T);
			_index = -1;
		}

		/// <summary>
		/// 添加值
		/// </summary>
		public K2V<T> Add(T item)
		{
			// Resizing first leaves at least four free slots, so the write below stays in range.
			ReSize();
			lock (_lock)
			{
				var value = new Value { index = _pos++, value = item };
				_values[value.index] = value;
				_curValue = value;
			}

			return this;
		}

		/// <summary>
		/// 为值添加标识
		/// </summary>
		/// <param name="insert">当项没有被添加进集合的情况下，是否自动添加</param>
		public K2V<T> Named(T item, string name, bool insert = false)
		{
			// Names the last-added entry directly when item is that same reference or is null;
			// otherwise the entry is found by value equality and, with insert, added first.
			if (_curValue == null || (item != null && !ReferenceEquals(_curValue.value, item)))
			{
				var value = _Find(item, true);

				if (value == null)
				{
					if (insert)
					{
						this.Add(item);

						value = _curValue;
					}
				}

				if (value != null)
				{
					value.name = name;
				}
			}
			else
			{
				_curValue.name = name;
			}

			return this;
		}

		//添加键值
		public K2V<T> Keyed(T item, object key, bool insert = false)
		{
			// Unlike Named, a null item uses the last-added entry only when that entry's value is
			// also null.
			if (_curValue != null && ReferenceEquals(_curValue.value, item))
			{
				_curValue.key = key;
			}
			else
			{
				var value = _Find(item, true);

				if (value == null)
				{
					if (insert)
					{
						this.Add(item);

						value = _curValue;
					}
				}

				if (value != null)
				{
					value.key = key;
				}
			}

			return this;
		}

		//移除
		public void Remove(T item)
		{
			// _Find returns null once no equal value is left, which makes _Remove return false and
			// ends the loop, so every duplicate is removed; resizing is deferred to the single
			// call below.
			while (_Remove(_Find(item, true), false)) { }
			ReSize();
		}

		public void RemoveKey(object key)
		{
			_Remove(_Find(key), true);
		}

		public bool ContainsKey(object key)
		{
			return key == null ? false : _Find(key) != null;
		}

		public bool ContainsValue(T value)
		{
			return _Find(value, true) != null;
		}

		/// <summary>
		/// Keys are matched through Value.Equals, so an int also matches an entry's slot index and
		/// a string also matches its name.
		/// </summary>
		public T Find(object key)
		{
			var value = _Find(key);

			return value != null ? value.value : default(T);
		}

		//************************************************************************************//

		private Value _Find(object key, bool comareValue = false)
		{
			// Scans live entries in order and returns the first hit; comareValue switches from
			// matching index, name or key to comparing the stored value.
			int i = _pos;
			bool comareRes = false;

			for (int k = 0; k < i; k++)
			{
				if (comareValue)
				{
					comareRes = _values[k].EqualsValue(key);
				}
				else
				{
					comareRes = _values[k].Equals(key);
				}

				if (comareRes)
				{
					return _values[k];
				}
			}

			return null;
		}

		private bool _Remove(Value value, bool resize = true)
		{
			var res = false;
			// A cleared entry has index -1, so passing an entry that was already removed does
			// nothing.
			if (value != null && value.index > -1)
			{
				lock (_lock)
				{
					if (value.index > -1)
					{
						var index = value.index;
						// Shifts later entries down one slot and rewrites their index, so index
						// keeps equal to the slot position.
						for (int i = index; i < _pos - 1; i++)
						{
							_values[i] = _values[i + 1];
							_values[i].index = i;
						}
						_pos--;
						res = true;

						if (resize)
						{
							ReSize();
						}
					}
				}


				// Marks the entry as removed and drops its key, name and value.
				value.Clear();
			}

			return res;
		}

		private void ReSize()
		{
			// Example from the initial length 4: the second Add sees 3 free slots and grows to 12,
			// the third sees 10 free and shrinks to 8, and the sixth sees 3 free and grows to 16.
			var space = _length - _pos;
			int newLen = 0;

			if (space < C_BLOCK_LEN)
			{
				newLen = _length + C_ADD_LEN;
			}
			else if (space > C_ADD_LEN)
			{
				newLen = _length - C_BLOCK_LEN;
			}

			if (newLen > 0)
			{
				var newValues = new Value[newLen];
				lock (_lock)
				{
					_length = newLen;

					// Only live entries are copied; the old array is then cleared so it holds no
					// references.
					Array.Copy(_values, 0, newValues, 0, _pos);
					Array.Clear(_values, 0, _pos);

					_values = newValues;
				}
			}
		}

		/// <summary>
		/// One stored entry; index mirrors its slot and is -1 once cleared.
		/// </summary>
		private class Value
		{
			public object key;
			public int index;
			public string name;
			public T value;

			public Value()
			{
			}

			public void Clear()
			{
				key = null;
				index = -1;
				name = null;
				value = default(T);
			}

			public override bool Equals(object obj)
			{
				if (obj == null)
				{
					return false;
				}

				if (ReferenceEquals(this, obj))
				{
					return true;
				}

				// A lookup argument matches if it equals the slot index, the name or the key,
				// checked in that order, so Find(2) can return the entry at slot 2 as well as one
				// keyed by 2.
				if (obj.Equals(index))
				{
					return true;
				}

				if (obj.Equals(name))
				{
					return true;
				}

				if (obj.Equals(key))
				{
					return true;
				}

				return false;
			}

			public bool EqualsValue(object value)
			{
				// Two nulls count as equal; otherwise the argument's own Equals decides.
				if(value == null && this.value == null)
				{
					return true;
				}

				if(value == null || this.value == null)
				{
					return false;
				}

				return value.Equals(this.value);
			}
		}
	}
}
