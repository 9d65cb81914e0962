/*
 * Resolves keys to instances. The constructor binds every class marked with InjectFlagAttribute in
 * the loaded assemblies. Create then takes the newest binding for a key and name. A Value binding
 * returns its stored object, and a type binding is built through CreateType, which reuses one
 * cached instance for each type that OnResolve recorded as a singleton. Components are created on
 * a new GameObject; other types are created through Activator.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace PrineTia
{
	/// <summary>
	/// 绑定项的值类型
	/// </summary>
	public enum ValueEnum
	{
		/// <summary>
		/// 每次创建新实例
		/// </summary>
		Type,
		/// <summary>
		/// 固定值
		/// </summary>
		Value,
		/// <summary>
		/// 单例
		/// </summary>
		Singleton,
	}

	/// <summary>
	/// 注入标记：TypeCreator构造时自动把标记的类型绑定到key(缺省为自身)及name下
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public class InjectFlagAttribute : Attribute
	{
		public Type key;

		public object name;

		public bool isSingleton;
	}

	/// <summary>
	/// 类型创建器(IoC容器)
	/// </summary>
	public class TypeCreator : Binder<TypeCreator, TypeCreatorItem>
	{
		private readonly Dictionary<Type, object> _singletons = new Dictionary<Type, object>();

		private readonly HashSet<Type> _singletonTypes = new HashSet<Type>();

		private readonly object _createLock = new object();

		public TypeCreator()
		{
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				// When some types fail to load, the exception still carries the loadable ones,
				// with null entries for the rest, which the loop skips.
				try { types = assembly.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }

				foreach (var type in types)
				{
					if (type == null) continue;
					var flags = type.GetCustomAttributes(typeof(InjectFlagAttribute), false) as InjectFlagAttribute[];
					if (flags == null) continue;
					foreach (var flag in flags)
					{
						var item = Bind(flag.key ?? type);
						if (flag.name != null) item.Name(flag.name);
						item.To(type);
						if (flag.isSingleton) item.ToSingleton();
					}
				}
			}
		}

		protected override TypeCreatorItem GetRawBinding()
		{
			return base.GetRawBinding().Resoler(OnResolve);
		}

		private void OnResolve(TypeCreatorItem item)
		{
			var type = item.value as Type;
			// Singletons are tracked per concrete type, so several keys bound to the same
			// singleton type share one instance.
			if (item.type == ValueEnum.Singleton && type != null)
			{
				lock (_createLock)
				{
					_singletonTypes.Add(type);
				}
			}
		}

		public T Create<T>()
		{
			return (T)Create(typeof(T), null);
		}

		public T Create<T>(object name)
		{
			return (T)Create(typeof(T), name);
		}

		/// <summary>
		/// 按键及名称创建实例：未绑定的具体类型直接创建，接口及抽象类未绑定时返回null
		/// </summary>
		public object Create(Type key, object name)
		{
			var item = GetBinding(key, name);
			if (item == null)
			{
				// Example: Create(typeof(Foo), null) with no binding returns a new Foo if Foo is
				// concrete; the same call with a name, or for an interface, returns null.
				if (name != null || key.IsAbstract || key.IsInterface) return null;
				return CreateType(key);
			}

			if (item.type == ValueEnum.Value) return item.value;

			var type = item.value as Type;
			return type == null ? null : CreateType(type);
		}

		/// <summary>
		/// 预创建：先定位绑定，Run时按需要的类型取出实例
		/// </summary>
		public PreCreateItem PreCreate<T>(object name = null)
		{
			return new PreCreateItem(this, typeof(T), name);
		}

		private object CreateType(Type type)
		{
			lock (_createLock)
			{
				if (!_singletonTypes.Contains(type)) return NewInstance(type);

				object inst;
				// A cached Unity object that has been destroyed is replaced rather than returned.
				if (_singletons.TryGetValue(type, out inst) && !IsDestroyed(inst)) return inst;

				inst = NewInstance(type);
				_singletons[type] = inst;
				return inst;
			}
		}

		private static bool IsDestroyed(object obj)
		{
			var uo = obj as UnityEngine.Object;
			// ReferenceEquals tests whether obj is a Unity object at all; the overloaded == then
			// reports a destroyed one as null.
			return obj == null || (!ReferenceEquals(uo, null) && uo == null);
		}

		/// <summary>
		/// MonoBehaviour按Unity方式创建(挂在新建的GameObject上)，其余类型允许非公开构造方法
		/// </summary>
		private static object NewInstance(Type type)
		{
			if (typeof(UnityEngine.Component).IsAssignableFrom(type))
			{
				return new UnityEngine.GameObject(type.Name).AddComponent(type);
			}
			return Activator.CreateInstance(type, true);
		}

		public class PreCreateItem
		{
			private readonly TypeCreator _creator;
			private readonly Type _key;
			private readonly object _name;

			public PreCreateItem(TypeCreator creator, Type key, object name)
			{
				_creator = creator;
				_key = key;
				_name = name;
			}

			public R Run<R>()
			{
				// The key and name are looked up on every call, so bindings added after PreCreate
				// are seen and each call may build a new instance.
				return (R)_creator.Create(_key, _name);
			}
		}
	}
}
