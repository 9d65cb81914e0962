/*
 * Keeps an append-only list of bindings under one lock. Bind adds a fresh binding for a key, and
 * GetBinding searches from newest to oldest, so a later binding with the same key and name shadows
 * earlier ones.
 */
using System;
using System.Collections.Generic;

namespace PrineTia
{
	/// <summary>
	/// 绑定器：管理一组绑定项(BindChild)，按键和名称查找，后绑定的同键同名项覆盖先前的项
	/// </summary>
	public abstract class Binder<TBinder, TBinding>
		where TBinder : Binder<TBinder, TBinding>
		where TBinding : BindChild<TBinding>, new()
	{
		protected readonly List<TBinding> _bindings = new List<TBinding>();

		protected readonly object _bindLock = new object();

		public TBinding Bind<T>()
		{
			return Bind(typeof(T));
		}

		public TBinding Bind(object key)
		{
			var binding = GetRawBinding();
			binding.Bind(key);
			lock (_bindLock)
			{
				_bindings.Add(binding);
			}
			return binding;
		}

		/// <summary>
		/// 查找绑定项，name为空时查找未命名项
		/// </summary>
		public TBinding GetBinding(object key, object name = null)
		{
			lock (_bindLock)
			{
				for (int i = _bindings.Count - 1; i >= 0; i--)
				{
					var binding = _bindings[i];
					// A null name matches only bindings whose name equals "__".
					if (HasKey(binding, key) && object.Equals(binding.name, name ?? "__"))
						return binding;
				}
			}
			return null;
		}

		protected virtual TBinding GetRawBinding()
		{
			return new TBinding();
		}

		protected static bool HasKey(TBinding binding, object key)
		{
			// A binding whose key is an object[] answers to any element of that array.
			var keys = binding.key as object[];
			if (keys == null) return object.Equals(binding.key, key);
			return Array.IndexOf(keys, key) >= 0;
		}
	}
}
