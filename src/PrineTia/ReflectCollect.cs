/*
 * Builds and caches, for each reflected class, string-keyed tables of its attribute-marked
 * constructors, fields, properties and methods, each wrapped in a ReflectItem that performs the
 * invocation. Init fills these tables from a replaceable static provider, and scans the type for
 * any table the provider leaves null or empty. It then records the collect in a static K2V keyed
 * by the Type and named by the RefAttribute key or the type name. Instance, Get, Set and Excute
 * look up an item, set its inst and call its Excute. Init and instance creation also run marked
 * parameterless methods.
 */
using System;
using System.Collections.Generic;

using System.Reflection;

using UnityEngine;

namespace PrineTia
{
	public class ReflectCollect
	{
		/// <summary>
		/// Covers public members only, both static and instance; constructor scanning adds
		/// NonPublic, while fields, properties and methods do not.
		/// </summary>
		static protected BindingFlags G_BINDER_FLAG = BindingFlags.CreateInstance | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

		private static Func<MemberTypes, Type, Dictionary<string, ReflectItem>> _H_REF_GET_ITEM;
		public static event Func<MemberTypes, Type, Dictionary<string, ReflectItem>> H_REF_GET_ITEM
		{
			// Adding a provider replaces any earlier one instead of combining with it, so only one
			// provider is held at a time.
			add { _H_REF_GET_ITEM = value; }
			remove { _H_REF_GET_ITEM -= value; }
		}

		public bool isReflected{ get; protected set; }

		
		/// <summary>
		/// Registry shared by all collects: each entry's key is the reflected Type, its name is the
		/// short name, and its value is the collect.
		/// </summary>
		private readonly static K2V<ReflectCollect> _reflectMap = new K2V<ReflectCollect>();

		private Type _refType;
		
		private Dictionary<string, ReflectItem> _ctors = new Dictionary<string, ReflectItem>();
		private Dictionary<string, ReflectItem> _fields = new Dictionary<string, ReflectItem>();
		private Dictionary<string, ReflectItem> _propertys = new Dictionary<string, ReflectItem>();
		private Dictionary<string, ReflectItem> _methods = new Dictionary<string, ReflectItem>();

		public ReflectCollect()
		{
			isReflected = false;
			
		}

		public ReflectCollect( Type type)
		{
			isReflected = false;
			
			Init(type);			
		}

		public void Init( Type type)
		{
			// Runs only once per collect; null, abstract and interface types leave the collect
			// unreflected and unregistered.
			if (!isReflected && type != null && !type.IsAbstract && !type.IsInterface)
			{
				_refType = type;
				
				if (null != _H_REF_GET_ITEM)
				{
					// A failing provider is ignored; any table it did not fill keeps its previous
					// contents and is scanned below.
					try
					{
						_ctors = _H_REF_GET_ITEM(MemberTypes.Constructor, _refType);
						_fields = _H_REF_GET_ITEM(MemberTypes.Field, _refType);
						_propertys = _H_REF_GET_ITEM(MemberTypes.Property, _refType);
						_methods = _H_REF_GET_ITEM(MemberTypes.Method, _refType);
					}
					catch (Exception) { }
				}

				if (_ctors == null || _ctors.Count == 0)
				{
					Ref_Ctors(ref _ctors);
				}

				if (_fields == null || _fields.Count == 0)
				{
					Ref_Fields(ref _fields);
				}

				if (_propertys == null || _propertys.Count == 0)
				{
					Ref_Propertys(ref _propertys);
				}

				if (_methods == null || _methods.Count == 0)
				{
					Ref_Methods(ref _methods);
				}
				
				string spName = null;
				// Only the first RefAttribute is used, and its default key "__" falls back to the
				// type name.
				RefAttribute[] refAttributes = type.GetCustomAttributes(typeof(RefAttribute), true) as RefAttribute[];
				
				if (refAttributes != null && refAttributes.Length >0)
				{
					spName = GetKey(type, refAttributes[0].key, false, false);
				}
				else
				{
					spName = type.Name;
				}

				// Keyed adds this collect when it is absent and leaves it as the last entry, so
				// the chained Named tags that same entry without a search.
				_reflectMap.Keyed(this, type, true).Named(this, spName);
				isReflected = true;

				// With no instance passed, only static auto methods run here.
				AutoExcuteMethod();
			}
		}

		public object Instance(params object[] args)
		{
			// "__" is the key of the unattributed parameterless constructor, or of a CtorAttribute
			// left at its default key.
			return Instance("__", args);
		}

		public object Instance(string key, params object[] args)
		{
			if (isReflected)
			{
				key = string.IsNullOrEmpty(key)?"__":key;

				// An unknown key, or arguments that fit no parameter list, gives null.
				if (_ctors.ContainsKey(key))
				{
					object obj = _ctors[key].Excute(args);
					if (obj != null)
					{
						// Each new object has its non-static auto methods run before it is
						// returned.
						AutoExcuteMethod(obj);
					}

					return obj;
				}
			}
			return null;
		}

		public void Set(string key, object value, object inst = null)
		{
			if (isReflected)
			{
				// A null inst is treated as the registered type, so static members can be written;
				// instance members then refuse it.
				Type useType = inst?.GetType() ?? _refType;
				// Accepts the registered type or an instance of a subclass; any other instance is
				// ignored without error.
				if (_refType.Equals(useType) || _refType.IsAssignableFrom(useType))
				{
					// A null or empty key becomes "__"; when a field and a property share a key,
					// the field is used.
					key = GetKey(null, key, true, false);

					if (_fields.ContainsKey(key))
					{
						_fields[key].inst = inst;
						_fields[key].Excute(new object[] { value });
					}
					else if (_propertys.ContainsKey(key))
					{
						_propertys[key].inst = inst;
						_propertys[key].Excute(new object[] { value });
					}
				}
			}
		}

		public object Get(string key, object inst = null, Type valueType = null)
		{
			if (isReflected)
			{
				Type useType = inst?.GetType() ?? _refType;
				if (_refType.Equals(useType) || _refType.IsAssignableFrom(useType))
				{
					key = GetKey(null, key, true, false);
					ReflectItem reflectItem = null;
					
					if (_fields.ContainsKey(key))
					{
						reflectItem = _fields[key];
					}
					else if (_propertys.ContainsKey(key))
					{
						reflectItem = _propertys[key];
					}

					if (reflectItem != null)
					{
						// If valueType is not assignable from the member's declared type, the
						// result is null, which Get<T> turns into default(T).
						if (valueType == null || valueType.IsAssignableFrom(reflectItem.memberType))
						{
							reflectItem.inst = inst;
							return reflectItem.Excute(new object[] { });
						}
					}
				}
			}

			return null;
		}

		public T Get<T>(string key, object inst = null)
		{
			// Null from Get, including from a type mismatch, becomes default(T).
			object obj = Get(key, inst, typeof(T));

			if (obj != null)
				return (T)obj;

			return default(T);
		}

		public object Excute(string method, object inst = null, params object[] args)
		{
			// Methods are keyed by their CLR name rather than by the MethodAttribute key; the head
			// item then picks among the same-named overloads.
			if (isReflected && !String.IsNullOrEmpty(method) && _methods.ContainsKey(method))
			{
				var item = _methods[method];
				if (item != null)
				{
					item.inst = inst;
					return item.Excute(args);
				}
			}
			return null;
		}

		public void AutoExcuteMethod(object inst = null)
		{
			// Only the first-scanned method of each name is checked, and it runs only when it
			// takes no parameters; static methods run for a null inst and instance methods for a
			// non-null one.
			if (_methods.Count > 0)
			{
				foreach (var item in _methods)
				{
					var mtdinf = item.Value.memberInfo as MethodInfo;

					if (item.Value != null && item.Value.autoExcute && mtdinf != null)
					{
						if ((inst != null && !mtdinf.IsStatic) || (inst == null && mtdinf.IsStatic))
						{
							if (item.Value.parameterInfos == null || item.Value.parameterInfos.Length == 0)
							{
								item.Value.inst = inst;
								item.Value.Excute(new object[] { });
							}
						}
					}
				}
			}
		}

		protected virtual void Ref_Ctors(ref Dictionary<string, ReflectItem> dic)
		{
			if (_refType != null)
			{	
				// Starts a fresh table, replacing whatever the provider returned.
				dic = new Dictionary<string, ReflectItem>();
			
				var ctors = _refType.GetConstructors(G_BINDER_FLAG | BindingFlags.NonPublic);

				if (ctors != null && ctors.Length > 0)
				{
					for (int i = ctors.Length, j = 0; j < i; j++)
					{
						ConstructorInfo ctor = ctors[j];

						if (ctor != null)
						{
							CtorAttribute[] ctorAttributes = ctor.GetCustomAttributes(typeof(CtorAttribute), true) as CtorAttribute[];

							if (ctorAttributes != null && ctorAttributes.Length > 0)
							{
								CtorAttribute ctorAttribute = ctorAttributes[0];

								// The first constructor scanned wins a key; later constructors
								// with the same key are dropped.
								if (!dic.ContainsKey(ctorAttribute.key))
								{
									ReflectItem item = new ReflectItem
									{
										key = ctorAttribute.key,
										attribute = ctorAttribute,
										parent = this,
										memberInfo = ctor,
										memberType = ctor.ReflectedType,
										parameterInfos = ctor.GetParameters()
									};

									dic.Add(ctorAttribute.key, item);
								}
							}
							else
							{
								var args = ctor.GetParameters();

								// An unattributed constructor is kept only when it is
								// parameterless, and only under "__" if that key is still free.
								if (args == null || args.Length == 0)
								{
									if (!dic.ContainsKey("__"))
									{
										dic["__"] = new ReflectItem
										{
											key = "__",
											attribute = null,
											parent = this,
											memberInfo = ctor,
											memberType = ctor.ReflectedType,
											parameterInfos = args
										};
									}
								}
							}
						}
					}
				}
			}
		}

		protected virtual void Ref_Fields(ref Dictionary<string, ReflectItem> dic)
		{
			if (_refType != null)
			{
				// Keeps an existing table and adds to it; Init reaches this only when that table
				// is null or empty.
				dic = dic == null ? new Dictionary<string, ReflectItem>() : dic;

				var flds = _refType.GetFields(G_BINDER_FLAG);

				if (flds != null && flds.Length > 0)
				{
					for (int i = flds.Length, j = 0; j < i; j++)
					{
						FieldInfo fld = flds[j];

						if (fld != null)
						{
							FieldAttribute[] fieldAttributes = fld.GetCustomAttributes(typeof(FieldAttribute), true) as FieldAttribute[];

							if (fieldAttributes != null && fieldAttributes.Length > 0)
							{
								FieldAttribute fieldAttribute = fieldAttributes[0];

								// A FieldAttribute key left at "__" or empty uses the field name,
								// so a field named hp with a bare attribute is keyed hp.
								string fldKey = GetKey(fld, fieldAttribute.key, false, false);

								if (!dic.ContainsKey(fldKey))
								{
									ReflectItem item = new ReflectItem
									{
										key = fldKey,
										linkKey = GetKey(null, fieldAttribute.linkKey, true, false),
										attribute = fieldAttribute,
										parent = this,
										memberInfo = fld,										
										memberType = fld.FieldType
									};

									dic.Add(fldKey, item);
								}
							}
						}
					}
				}
			}
		}

		protected virtual void Ref_Propertys(ref Dictionary<string, ReflectItem> dic)
		{
			if (_refType != null)
			{
				dic = dic == null ? new Dictionary<string, ReflectItem>() : dic;

				var ptys = _refType.GetProperties(G_BINDER_FLAG);

				if (ptys != null && ptys.Length > 0)
				{
					for (int i = ptys.Length, j = 0; j < i; j++)
					{
						PropertyInfo pty = ptys[j];

						if (pty != null)
						{
							PropertyAttribute[] propertyAttributes = pty.GetCustomAttributes(typeof(PropertyAttribute), true) as PropertyAttribute[];

							if (propertyAttributes != null && propertyAttributes.Length > 0)
							{
								PropertyAttribute propertyAttribute = propertyAttributes[0];
								
								string ptyKey = GetKey(pty, propertyAttribute.key, false, false);

								if (!dic.ContainsKey(ptyKey))
								{
									ReflectItem item = new ReflectItem
									{
										key = ptyKey,
										linkKey = GetKey(null, propertyAttribute.linkKey, true, false),
										attribute = propertyAttribute,
										parent = this,
										memberInfo = pty,
										memberType = pty.PropertyType
									};

									dic.Add(ptyKey, item);
								}
							}
						}
					}
				}
			}
		}

		protected virtual void Ref_Methods(ref Dictionary<string, ReflectItem> dic)
		{
			if (_refType != null)
			{
				// Always starts a fresh table, as for constructors.
				dic = new Dictionary<string, ReflectItem>();

				var mtds = _refType.GetMethods(G_BINDER_FLAG);

				if (mtds != null && mtds.Length > 0)
				{
					for (int i = mtds.Length, j = 0; j < i; j++)
					{
						MethodInfo mtd = mtds[j];

						if (mtd != null)
						{
							MethodAttribute[] methodAttributes = mtd.GetCustomAttributes(typeof(MethodAttribute), true) as MethodAttribute[];

							if (methodAttributes != null && methodAttributes.Length > 0)
							{
								MethodAttribute methodAttribute = methodAttributes[0];

								// Keyed by method name so that overloads share one entry; the
								// attribute key is stored but is not used for lookup.
								string mtdKey = mtd.Name;

								if (!dic.ContainsKey(mtdKey))
								{
									ReflectItem item =
											new ReflectItem
											{
												key = methodAttribute.key,
												attribute = methodAttribute,
												parent = this,
												memberInfo = mtd,											
												memberType = mtd.ReflectedType,
												parameterInfos = mtd.GetParameters(),
												autoExcute = methodAttribute.autoExcute
											};

									// Pointing last at the item itself starts the overload chain.
									// Trace: head.last = head; overload A then sets head.next = A;
									// overload B sets A.next = B.
									item.last = item;
									dic.Add(mtdKey, item);
								}
								else
								{
									// Later overloads do not copy autoExcute.
									ReflectItem oth = new ReflectItem
									{
										key = methodAttribute.key,
										attribute = methodAttribute,
										parent = this,
										memberInfo = mtd,
										memberType = mtd.ReflectedType,
										parameterInfos = mtd.GetParameters()
									};

									dic[mtdKey].last = oth;
								}

							}
						}
					}
				}
			}
		}

		/// <summary>
		/// With no member, a null or empty key becomes "__"; with a member and canNULLID false,
		/// "__" or empty becomes the member name; useMemberPrefix then prepends the name and an
		/// underscore, so member Move with key run gives Move_run.
		/// </summary>
		private static string GetKey(MemberInfo member, string key, bool canNULLID = true, bool useMemberPrefix = false)
		{
			if (member == null)
			{
				return string.IsNullOrEmpty(key)?"__":key;
			}

			if (canNULLID)
			{
				key = string.IsNullOrEmpty(key) ? "__" : key;
			}
			else
			{
				key = ("__").Equals(key) || string.IsNullOrEmpty(key) ? member.Name : key;
			}

			if (useMemberPrefix)
			{
				key = member.Name +"_"+key;
			}

			return key;
		}

		//注册指定类
		public static void Register<T>() where T : class
		{
			Register(typeof(T));
		}

		public static void Register(string fullTypeName)
		{
			// GetType is called with throwOnError, so an unknown type name throws instead of
			// returning null.
			Register(System.Type.GetType(fullTypeName, true));
		}

		public static ReflectCollect Register(Type type)
		{
			if (type != null && !type.IsValueType && !type.IsEnum)
			{
				// Returns the cached collect when one exists; otherwise the constructor's Init
				// registers a new one, except for abstract or interface types, whose collect is
				// returned without being registered.
				return _reflectMap.ContainsKey(type)?_reflectMap.Find(type):(new ReflectCollect(type));
			}
			return null;
		}

		public static ReflectCollect Get<T>()
		{
			return Get(typeof(T));
		}
		public static ReflectCollect Get(Type type)
		{
			// An unregistered type gives null.
			return _reflectMap.Find(type);
		}

		public static ReflectCollect Get(string fullTypeName)
		{
			return Get(System.Type.GetType(fullTypeName,true));
		}

		public static ReflectCollect GetByName(string spName)
		{
			// Looks up the name set from RefAttribute or from the type name; a string argument is
			// compared with each entry's index, name and key.
			return _reflectMap.Find(spName);
		}
	}
}
