/*
 * Wraps one reflected constructor, field, property or method and runs it with loosely checked
 * arguments. The target object is inst, which callers set before each Excute and which Excute
 * clears afterwards. Overloads of one method name form a chain through last and next;
 * Method_Excute keeps the overloads whose parameters accept the arguments and invokes the one with
 * the lowest weigth. CheckParams and CheckType match arguments to parameter types and can coerce
 * numbers, booleans and enums. The attribute classes mark which members ReflectCollect picks up
 * and under which key.
 */
using System;
using System.Reflection;

namespace PrineTia
{
	public class ReflectItem
	{
		private static Func<ReflectItem, object[], object> _H_REF_ITEM_EXCUTE;
		public static event Func<ReflectItem, object[], object> H_REF_ITEM_EXCUTE
		{
			// As with ReflectCollect's provider, adding replaces the handler instead of combining
			// with it; when set, the handler takes over every Excute from the built-in dispatch.
			add { _H_REF_ITEM_EXCUTE = value; }
			remove { _H_REF_ITEM_EXCUTE -= value; }
		}
		

		/// <summary>
		/// Cached weigth; -1 means it has not been computed yet.
		/// </summary>
		private int _weigth = -1;
		private ReflectItem _last;
		public ReflectItem last
		{
			get { return _last; }
			// Appends to the chain: the current tail gets value as its next, then value becomes
			// the tail.
			set
			{
				if (_last != null)
				{
					_last.next = value;
				}
				_last = value;
			}
		}
		public ReflectItem next { get; protected set; }

		public object inst { get; set; }
		public string key { get; set; }
		public string linkKey { get; set; }
		public ReflectCollect parent { get; set; }		
		public MemberTypes memberEnum { get { return memberInfo != null ? memberInfo.MemberType : MemberTypes.All; } }
		public MemberInfo memberInfo { get; set; }
		public Type memberType { get; set; }
		public string memberName { get { return memberInfo != null ? memberInfo.Name : null; } }
		public Attribute attribute { get; set; }
		public ParameterInfo[] parameterInfos { get; set; }
		public bool autoExcute { get; set; }		

		public int weigth
		{
			get
			{
				// Computed once: each method parameter of type Extends.C_OBJ_TYPE adds 1 and any
				// other parameter adds 2, so parameters of that type plus an int weigh 3;
				// non-method members weigh 0.
				if (_weigth < 0)
				{
					_weigth = 0;

					if (memberEnum == MemberTypes.Method)
					{						
						for (int k = 0; k < parameterInfos.Length; k++)
						{
							if (parameterInfos[k].ParameterType == Extends.C_OBJ_TYPE)
							{
								_weigth++;
							}
							else
							{
								_weigth = _weigth + 2;
							}
						}
					}
				}
				return _weigth;
			}
		}

		public ReflectItem()
		{
		}

		public object Excute(params object[] args)
		{
			object retObj = null;
			bool isExcute = false;

			if (memberInfo != null)
			{
				// Exceptions, including those rethrown by the helpers, are logged and give null.
				try
				{
					if (null != _H_REF_ITEM_EXCUTE)
					{
						retObj = _H_REF_ITEM_EXCUTE(this, args);
					}
					else
					{

						switch (memberEnum)
						{
							case MemberTypes.Constructor:
								retObj = Ctor_Excute(out isExcute, args);
								break;
							case MemberTypes.Field:
								retObj = Field_Excute(out isExcute, args);
								break;
							case MemberTypes.Property:
								retObj = Property_Excute(out isExcute, args);
								break;
							case MemberTypes.Method:
								retObj = Method_Excute(out isExcute, args);
								break;
						}
					}
				}
				catch (Exception e) { Log.logger.Exception(e); }
			}

			// Cleared on every path, so a later call never reuses this target unless the caller
			// sets it again.
			inst = null;

			return retObj;
		}

		private object Ctor_Excute(out bool isExcute, params object[] args)
		{
			isExcute = false;

			ConstructorInfo ctor = memberInfo as ConstructorInfo;
			if (null != ctor)
			{
				try
				{
					bool argsCheckRes = false;

					// Checks and coerces the arguments; on a mismatch the constructor is not
					// called and null is returned.
					args = CheckParams(parameterInfos, args, out argsCheckRes);

					if (argsCheckRes)
					{
						isExcute = true;
						return ctor.Invoke(args);
					}
				}
				catch (Exception)
				{
					throw;
				}
			}

			return null;
		}

		private object Field_Excute(out bool isExcute, params object[] args)
		{
			FieldInfo field = memberInfo as FieldInfo;
			// Any argument means a write; no argument means a read.
			bool useSet = args != null && args.Length > 0;
			string err = null;
			isExcute = false;

			// Instance fields need inst; private and readonly fields are refused, and each refusal
			// is logged with the member name.
			if (!field.IsStatic && inst == null)
			{
				err = "没有设定实例对象";
			}
			else if (field.IsPrivate)
			{
				err = "这是私有变量";
			}
			else
			{
				try
				{
					if (useSet)
					{
						object value = args[0];
						if (field.IsInitOnly)
						{
							err = "常量无法赋值";
						}
						else if (!CheckType(memberType, ref value))
						{
							err = "类型不匹配";
						}
						else
						{
							isExcute = true;
							// CheckType may have coerced the value, and the coerced value is what
							// gets stored and returned.
							field.SetValue(field.IsStatic ? null : inst, value);

							return value;
						}
					}
					else if (field != null)
					{
						isExcute = true;
						return field.GetValue(field.IsStatic ? null : inst);
					}
				}
				catch (Exception e) { Log.logger.Exception(e); }
			}

			if (err != null) Log.logger.Error(memberName + ": " + err);
			return null;
		}

		private object Property_Excute(out bool isExcute, params object[] args)
		{
			PropertyInfo property = memberInfo as PropertyInfo;
			bool useSet = args != null && args.Length > 0;

			string err = null;
			isExcute = false;

			if (property != null)
			{
				try
				{
					if (useSet)
					{
						object value = args[0];
						MethodInfo setInfo = null;

						// Only a public setter counts, so a property with a non-public setter is
						// reported as not writable; reads follow the same rule for getters.
						if (!property.CanWrite)
						{
							err = "不可写";
						}
						else if ((setInfo = property.GetSetMethod(false)) == null)
						{
							err = "不可写";
						}
						else if (!CheckType(memberType, ref value))
						{
							err = "类型不匹配";
						}
						else
						{
							isExcute = true;
							setInfo.Invoke(setInfo.IsStatic ? null : inst, new object[] { value });

							return value;
						}
					}
					else
					{
						MethodInfo getInfo = null;

						if (!property.CanRead)
						{
							err = "不可读";
						}
						else if ((getInfo = property.GetGetMethod(false)) == null)
						{
							err = "不可读";
						}
						else
						{
							isExcute = true;
							return getInfo.Invoke(getInfo.IsStatic ? null : inst, null);
						}
					}
				}
				catch (Exception e) { Log.logger.Exception(e); }
			}

			if (err != null) Log.logger.Error(memberName + ": " + err);
			return null;
		}

		private object Method_Excute(out bool isExcute, params object[] args)
		{
			MethodInfo method = memberInfo as MethodInfo;
			isExcute = false;

			if (null != method)
			{
				try
				{
					bool argsCheckRes = false;
					var list = new System.Collections.Generic.List<ReflectItem>();

					// Starts at this item, so a call on the head of the chain considers every
					// overload; arguments are tested here without coercion.
					for (var cldItem = this; cldItem != null; cldItem = cldItem.next)
					{
						CheckParams(cldItem.parameterInfos, args, out argsCheckRes, false);						

						if (argsCheckRes)
						{
							list.Add(cldItem);
						}
					}

					if (list.Count > 0)
					{						
						// Sorts by lowest weigth first, which favours fewer parameters and
						// parameters of Extends.C_OBJ_TYPE; List.Sort is not stable, so ties have
						// no fixed order.
						list.Sort(Sort_Method);
						var bestItem = list[0];
						bool res = false;
						// Rebuilds the argument array for the chosen overload, filling trailing
						// optional parameters with their defaults.
						object[] cvtArgs = CheckParams(bestItem.parameterInfos, args, out res, false);
						
						isExcute = true;						
						MethodInfo bestMethod = bestItem.memberInfo as MethodInfo;
						object retObj = bestMethod.Invoke(bestMethod.IsStatic ? null : inst, cvtArgs);
						
						
						// Copies converted values back so callers can see them; arguments beyond the
						// parameter list are left as they are.
						for (int i = 0; i < args.Length && i < cvtArgs.Length; i++)
						{
							args[i] = cvtArgs[i];
						}

						return retObj;
					}

				}
				catch (Exception e) { Log.logger.Exception(e); }
			}

			return null;
		}

		static int Sort_Method(ReflectItem a, ReflectItem b)
		{
			return a.weigth.CompareTo(b.weigth);
		}

		private static object[] CheckParams(ParameterInfo[] ps, object[] args, out bool res, bool needConvert = true)
		{
			res = true;
			// With no parameters the match always succeeds and any arguments are dropped, so an
			// empty array is returned.
			if (ps != null && ps.Length > 0)
			{
				res = false;

				int k = 0;
				object[] arr = new object[ps.Length];
				object cvtArg = null;

				try
				{
					for (; k < ps.Length; k++)
					{
						ParameterInfo pi = ps[k];

						// Missing trailing arguments are filled only from optional parameters;
						// extra arguments are ignored.
						if (k >= args.Length)
						{
							if (pi.IsOptional)
							{
								cvtArg = pi.DefaultValue;
							}
							else
							{
								return null;
							}
						}
						else
						{
							// CheckType works through ref args[k], so a coerced value also
							// replaces the caller's array element.
							if (!CheckType(pi.ParameterType, ref args[k], needConvert))
							{
								return null;
							}

							cvtArg = args[k];
						}

						arr[k] = cvtArg;
					}

					res = true;
					
					return arr;
				}
				catch (Exception)
				{
					throw;
				}
			}
			else
			{
				return (args != null && args.Length == 0) ? args : new object[] { };
			}
		}

		private static bool CheckType(Type pType, ref object arg, bool convert = true)
		{
			try
			{
				object cvtArg = arg;
				// A by-ref parameter type, whose name ends in &, is matched on its element type.
				if (pType.Name.EndsWith("&"))
				{
					pType = pType.GetElementType();
				}

				// A null argument is matched as Extends.C_OBJ_TYPE.
				Type argType = cvtArg != null ? cvtArg.GetType() : Extends.C_OBJ_TYPE;

				if ((pType).Equals(argType))
				{
					return true;
				}

				if (pType.IsAssignableFrom(argType))
				{
					return true;
				}

				if (pType.IsValueType)
				{
					//如果左边是数值类型...之后进行值类型的类型转换
					if (Extends.IsNumber(pType))
					{
						if (cvtArg == null)
						{
							if (convert)
							{
								// With coercion on, null becomes 0 of the parameter's numeric
								// type; likewise a long 5 passed for an int becomes int 5 below.
								arg = System.Convert.ChangeType(0, pType);
							}
							else
							{
								return false;
							}
						}
						else if (Extends.IsNumber(argType) && convert)
						{
							arg = System.Convert.ChangeType(cvtArg, pType);
						}
						else
						{
							// Another numeric type without conversion, or a non-numeric value, is no match.
							return false;
						}

					}
					else if (pType.Equals(Extends.C_BOOL_TYPE))
					{
						if (convert)
						{
							// Any non-null value becomes true and null becomes false.
							arg = cvtArg != null ? true : false;
						}
						else
						{
							return false;
						}

					}
					else if (pType.Equals(Extends.C_STRING_TYPE))
					{
						arg = cvtArg == null ? null : cvtArg.ToString();
					}
					else if (pType.IsEnum)
					{
						// Enum parameters are coerced even with convert off: a non-numeric
						// argument gives the zero value, and a number gives the enum value with
						// that number.
						if (!Extends.IsNumber(argType))
						{
							arg = Enum.ToObject(pType, 0);
						}
						else
						{
							arg = Enum.ToObject(pType, cvtArg);
						}
					}
					else if (cvtArg != null)
					{
						// A value of another type is no match for any other value type.
						return false;
					}

					// Converted values, and null for other value types, are accepted.
					return true;
				}
			}
			catch (Exception)
			{
			}


			// Reference types that are not assignable, and any conversion that throws, fail the
			// match.
			return false;
		}

	}

	/// <summary>
	/// Key "__" is the unnamed default; it resolves to the member or type name, and for
	/// constructors it is the default-constructor key.
	/// </summary>
	public class RefAttribute : Attribute
	{
		public string key;

		public RefAttribute()
		{
			key = "__";
		}
	}

	public class CtorAttribute : RefAttribute
	{
		public CtorAttribute() : base()
		{
		}
	}

	public class FieldAttribute : RefAttribute
	{
		public string linkKey;

		public FieldAttribute() : base()
		{
		}
	}

	public class PropertyAttribute : RefAttribute
	{
		public string linkKey;

		public PropertyAttribute() : base()
		{
		}
	}

	public class MethodAttribute : RefAttribute
	{
		/// <summary>
		/// Marks a method that ReflectCollect runs automatically when it takes no parameters.
		/// </summary>
		public bool autoExcute;

		public MethodAttribute() : base()
		{
		}
	}
}
