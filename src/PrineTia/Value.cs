/*
 * Holds one value or a growing array of values, depending on valueEnum. In One mode each Add
 * replaces the single slot and value returns it or null; in Array mode value returns the array
 * itself. Entries are matched by reference, and an array that becomes empty is dropped to null.
 */
using System;

namespace PrineTia
{
	/// <summary>
	/// 参数整合
	/// </summary>
	public class Value
	{
		public object value{ get { return valueEnum == ContainerEnum.One ? (_values == null || _values.Length == 0 ? null : _values[0]) : (object)_values;} }
		public ContainerEnum valueEnum{ get; set; }
		public bool uniqueness{ get; set; }
		private object[] _values;

		public int Length{ get { return _values == null ? 0 : _values.Length; } }

		public void Add(object value)
		{
			// In One mode, or when nothing is stored, a new one-slot array replaces everything
			// held.
			if (_values == null || valueEnum == ContainerEnum.One)
			{
				_values = new object[1];
			}
			else
			{
				var length = _values.Length;
				if (uniqueness)
				{
					for (var i = 0; i < length; i++)
					{
						// Reference comparison on object, so two boxed copies of the same number
						// do not count as duplicates.
						if (_values[i] == value)
						{
							return;
						}
					}
				}
				var tempValues = _values;
				// Grows by exactly one, so each Add copies the whole array.
				_values = new object[length + 1];
				Array.Copy(tempValues, 0, _values, 0, length);
			}
			_values[_values.Length - 1] = value;
		}

		public void Adds(object[] values)
		{
			if (values != null && values.Length > 0)
			{
				var length = values.Length;
				for (var i = 0; i < length; i++)
				{
					Add(values[i]);
				}
			}
		}

		public void Remove(object value)
		{
			// In One mode any Remove empties the holder, whatever value is passed.
			if (_values == null || valueEnum == ContainerEnum.One)
			{
				_values = null;
			}
			else
			{
				if (_values.Length > 0)
				{
					var length = _values.Length;
					for (var i = 0; i < length; i++)
					{
						if (_values[i] == value)
						{
							RemoveAt(i);
							return;
						}
					}
				}
				if (_values.Length == 0)
				{
					_values = null;
				}
			}
		}

		public void Removes(object[] values)
		{
			if (values != null && values.Length > 0)
			{
				var length = values.Length;
				for (var i = 0; i < length; i++)
				{
					Remove(values[i]);
				}
			}
		}

		public void Clear()
		{
			if (_values != null)
			{
				// Nulls the slots first, so an array obtained earlier through value is emptied
				// too.
				Array.Clear(_values, 0, _values.Length);
			}
			_values = null;
		}

		private void RemoveAt(int index)
		{
			if (_values != null && _values.Length > index)
			{
				var tempValues = new object[_values.Length - 1];
				for (var i = 0; i < tempValues.Length; i++)
				{
					// Example: removing index 1 from [a, b, c] gives [a, c], since slots from the
					// index onward read one ahead.
					tempValues[i] = _values[i >= index ? i + 1 : i];
				}
				_values = tempValues.Length == 0 ? null : tempValues;
			}
		}

		public enum ContainerEnum
		{
			One,
			Array,
		}
	}
}
