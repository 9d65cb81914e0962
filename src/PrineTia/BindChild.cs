/*
 * A fluent binding record that holds keys, values and names in Value containers. Keys and names
 * are single, and values form an array. To and Name call an optional resolver after each addition,
 * while Bind does not. Clear drops all contents and the self reference.
 */
using System;
namespace PrineTia {
	public abstract class BindChild<C> where C : BindChild<C>
	{
		/// <summary>
		/// Self cast once so fluent methods can return the derived type.
		/// </summary>
		private C _this;
		private Value _keys;
		private Value _values;
		private Value _names;
		protected System.Action<C> _resoler;
		
		public BindChild ()
		{
			_this = this as C;
			_keys = new Value ();
			_values = new Value ();
			_names = new Value ();
			_keys.valueEnum = Value.ContainerEnum.One;
			_names.valueEnum = Value.ContainerEnum.One;
			_values.valueEnum = Value.ContainerEnum.Array;
			canReplace = true;
		}
		
		public BindChild (System.Action<C> resoler):this()
		{
			Resoler (resoler);
		}

		public virtual object key {
			get {
				return _keys.value;
			}
		}
		
		public virtual object value {
			get {
				return _values.value;
			}
		}
		
		public virtual object name {
			get {
				// "__" is returned when no name has been set.
				return _names.value == null ? "__" : _names.value;
			}
		}

		public Value.ContainerEnum keyContainerEnum {
			get {
				return _keys.valueEnum;
			}
			protected set {
				_keys.valueEnum = value;
			}
		}
		
		public Value.ContainerEnum valueContainerEnum {
			get {
				return _values.valueEnum;
			}
			protected set {
				_values.valueEnum = value;
			}
		}
		
		public Value.ContainerEnum nameContainerEnum {
			get {
				return _names.valueEnum;
			}
			protected set {
				_names.valueEnum = value;
			}
		}

		public virtual bool canReplace { get; set; }

		
		public C Resoler (System.Action<C> resoler)
		{
			_resoler = resoler;
			return _this;
		}
		
		public C Bind<T> ()
		{
			return Bind (typeof(T));
		}
		
		public C Bind (object key)
		{
			_keys.Add (key);
			return _this;
		}
		
		public C To <T> ()
		{
			return To (typeof(T));
		}
		
		/// <summary>
		/// The resolver runs after the value is added, so it sees the updated binding.
		/// </summary>
		public C To (object value)
		{
			_values.Add (value);
			if (_resoler != null) {
				_resoler (_this);
			}
			return _this;
		}
		
		public C Name <T> ()
		{
			return Name (typeof(T));
		}
		
		public C Name (object name)
		{
			_names.Add (name);
			if (_resoler != null) {
				_resoler (_this);
			}
			return _this;
		}
		
		public C Named <T> ()
		{
			return Named (typeof(T));
		}
		
		/// <summary>
		/// Compares with object ==, which is reference equality. A name equal in content but a
		/// different instance returns null.
		/// </summary>
		public C Named (object name)
		{
			return this.name == name ? _this : null;
		}

		public void RemoveKey (object o)
		{
			_keys.Remove (o);
		}

		public void RemoveValue (object o)
		{
			_values.Remove (o);
		}

		public void RemoveName (object o)
		{
			_names.Remove (o);
		}

		public void Clear ()
		{
			_keys.Clear ();
			_values.Clear ();
			_names.Clear ();
			_resoler = null;
			// After Clear, fluent methods return null.
			_this = null;
		}

	}
}
