// Stand-in for ToLua's LuaState: one real Lua 5.4 state (KeraLua) with the registration API the
// generated wrappers call (modules, classes, static libs, enums, functions, properties), script
// running (DoString/Require through a loader the script system sets), global lookups and GC.
// Every C# function goes to Lua through a small Lua wrapper that raises the error a C# function
// reports (see LuaDLL.luaL_throw), so no Lua error ever longjmps across a C# frame. A C# delegate
// pushed to Lua can be called there (its arguments converted to the delegate's parameters).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    /// <summary>
    /// Registers the generated wrappers and runs scripts on one Lua state. Unlike ToLua's LuaState,
    /// its Start only links pending base classes and loads no base Lua libraries. GetFunction also
    /// differs: it makes a new LuaFunction with its own registry reference on every call, where
    /// ToLua reuses one cached per name.
    /// </summary>
    public class LuaState : IDisposable
    {
        /// <summary>Marks "the C# function failed, the value below is the message".</summary>
        public static readonly IntPtr ErrorMarker = Marshal.AllocHGlobal(1);

        static LuaState mainState;
        static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();

        const string Bootstrap = @"
local E, gc, tostr, log, arrindex, arrnewindex, arrlen, searcher, invoke = ...
local select, error, rawget, rawset, getmetatable, setmetatable, type, tostring =
      select, error, rawget, rawset, getmetatable, setmetatable, type, tostring
local GET, SET, BASE, NAME = '.get', '.set', '.base', '.name'

local function check(...)
  if select('#', ...) == 2 and select(2, ...) == E then error((...), 2) end
  return ...
end
local function wrap(f) return function(...) return check(f(...)) end end
tostr, log = wrap(tostr), wrap(log)

local function index(obj, k)
  local top = getmetatable(obj)
  local c = top
  repeat
    local v = rawget(c, k)
    if v ~= nil then return v end
    local g = rawget(c, GET)
    if g then local f = g[k] if f then return f(obj) end end
    c = rawget(c, BASE)
  until c == nil
  error(""field or property '"" .. tostring(k) .. ""' does not exist in "" .. tostring(rawget(top, NAME)), 2)
end

local function newindex(obj, k, v)
  local top = getmetatable(obj)
  local c = top
  repeat
    local s = rawget(c, SET)
    if s then local f = s[k] if f then return f(obj, v) end end
    c = rawget(c, BASE)
  until c == nil
  error(""field or property '"" .. tostring(k) .. ""' cannot be set in "" .. tostring(rawget(top, NAME)), 2)
end

local static_mt = { __index = function(t, k)
  local c = t
  repeat
    local g = rawget(c, GET)
    if g then local f = g[k] if f then return f() end end
    c = rawget(c, BASE)
    if c ~= nil then local v = rawget(c, k) if v ~= nil then return v end end
  until c == nil
  return nil
end }

local function newclass(t, name)
  rawset(t, NAME, name)
  if rawget(t, GET) == nil then rawset(t, GET, {}) end
  if rawget(t, SET) == nil then rawset(t, SET, {}) end
  rawset(t, '__index', index)
  rawset(t, '__newindex', newindex)
  rawset(t, '__gc', gc)
  if rawget(t, '__tostring') == nil then rawset(t, '__tostring', tostr) end
  setmetatable(t, static_mt)
end

print = function(...)
  local t = {}
  for i = 1, select('#', ...) do t[i] = tostring((select(i, ...))) end
  log(table.concat(t, '\t'))
end

table.insert(package.searchers, 2, wrap(searcher))

local function getpath(path)
  local t = _G
  for k in string.gmatch(path, '[^%.]+') do
    local tt = type(t)
    if tt ~= 'table' and tt ~= 'userdata' then return nil end
    t = t[k]
  end
  return t
end

local function setpath(path, v)
  local keys = {}
  for k in string.gmatch(path, '[^%.]+') do keys[#keys + 1] = k end
  local t = _G
  for i = 1, #keys - 1 do
    local n = t[keys[i]]
    if n == nil then n = {} t[keys[i]] = n end
    t = n
  end
  t[keys[#keys]] = v
end

return {
  wrap = wrap,
  newclass = newclass,
  traceback = function(msg) return debug.traceback(tostring(msg), 2) end,
  getpath = getpath,
  setpath = setpath,
  gett = function(t, k) return t[k] end,
  ubox = setmetatable({}, { __mode = 'v' }),
  objectmt = { [NAME] = 'System.Object', __gc = gc, __tostring = tostr, __call = wrap(invoke),
    __index = function(o, k) error(""no Lua class registered for "" .. tostring(o) .. "" (reading '"" .. tostring(k) .. ""')"", 2) end },
  arraymt = { [NAME] = 'System.Array', __gc = gc, __tostring = tostr,
    __index = wrap(arrindex), __newindex = wrap(arrnewindex), __len = wrap(arrlen) },
}
";

        /// <summary>The main Lua state pointer, as the wrappers receive it.</summary>
        public IntPtr L;

        /// <summary>Loads a script by file name ("a/b.lua"); null when there is no such script.</summary>
        public Func<string, byte[]> ScriptLoader;

        internal readonly ObjectTranslator translator = new ObjectTranslator();
        readonly Lua lua;
        readonly List<Delegate> keepAlive = new List<Delegate>();
        readonly ConcurrentQueue<int> pendingUnref = new ConcurrentQueue<int>();
        readonly Dictionary<Type, int> classes = new Dictionary<Type, int>();
        readonly Dictionary<Type, int> metaCache = new Dictionary<Type, int>();
        readonly List<KeyValuePair<int, Type>> pendingBases = new List<KeyValuePair<int, Type>>();
        readonly Stack<int> regPops = new Stack<int>();
        int wrapRef, newclassRef, tracebackRef, getpathRef, setpathRef, gettRef;
        internal int uboxRef, objectMtRef, arrayMtRef;
        bool disposed;

        public LuaState()
        {
            lua = new Lua(true);
            lua.Encoding = Encoding.UTF8;
            L = lua.Handle;
            lock (states)
            {
                states[L] = this;
                if (mainState == null) mainState = this;
            }

            byte[] code = Encoding.UTF8.GetBytes(Bootstrap);
            if (lua.LoadBuffer(code, "=tolua") != LuaStatus.OK) throw new LuaException(lua.ToString(-1, false));
            lua.PushLightUserData(ErrorMarker);
            PushRawFunction(Gc);
            PushRawFunction(ToString);
            PushRawFunction(Log);
            PushRawFunction(ArrayIndex);
            PushRawFunction(ArrayNewIndex);
            PushRawFunction(ArrayLen);
            PushRawFunction(Searcher);
            PushRawFunction(Invoke);
            if (lua.PCall(9, 1, 0) != LuaStatus.OK) throw new LuaException(lua.ToString(-1, false));
            wrapRef = FieldRef("wrap");
            newclassRef = FieldRef("newclass");
            tracebackRef = FieldRef("traceback");
            getpathRef = FieldRef("getpath");
            setpathRef = FieldRef("setpath");
            gettRef = FieldRef("gett");
            uboxRef = FieldRef("ubox");
            objectMtRef = FieldRef("objectmt");
            arrayMtRef = FieldRef("arraymt");
            lua.Pop(1);
        }

        int FieldRef(string name)
        {
            LuaDLL.lua_rawgetfield(L, -1, name);
            return lua.Ref(LuaRegistry.Index);
        }

        /// <summary>The LuaState that owns L (the main state or one of its coroutines).</summary>
        public static LuaState Get(IntPtr L)
        {
            LuaState m = mainState;
            if (m != null && m.L == L) return m;
            Lua main = LuaDLL.Of(L).MainThread;
            lock (states)
            {
                if (states.TryGetValue(L, out LuaState s)) return s;
                if (main != null && states.TryGetValue(main.Handle, out s)) return s;
            }
            throw new LuaException("no LuaState owns this lua_State");
        }

        /// <summary>Finishes registration (links classes to base classes registered later).</summary>
        public void Start()
        {
            LinkBases();
        }

        // ------------------------------------------------------------------ registration

        /// <summary>Opens a module table: null is the global table, a name a sub-table of the
        /// current module (created if missing). Close with EndModule.</summary>
        public void BeginModule(string name)
        {
            if (name == null)
            {
                lua.PushGlobalTable();
                regPops.Push(1);
                return;
            }
            regPops.Push(OpenCurrent() + 1);
            OpenTable(name);
        }

        public void EndModule()
        {
            EndAny();
            if (regPops.Count == 0) LinkBases();
        }

        /// <summary>Opens the class table of t (named t.Name in the current module); it is the
        /// metatable of every t pushed to Lua. baseType's registered class is looked up for
        /// inherited members.</summary>
        public void BeginClass(Type t, Type baseType, string name = null)
        {
            regPops.Push(OpenCurrent() + 1);
            OpenTable(name ?? t.Name);
            NewClass(t.FullName);
            lua.PushCopy(-1);
            classes[t] = lua.Ref(LuaRegistry.Index);
            metaCache.Clear();
            if (baseType != null && baseType != typeof(object))
                pendingBases.Add(new KeyValuePair<int, Type>(classes[t], baseType));
        }

        public void EndClass()
        {
            LinkBases();
            EndAny();
        }

        /// <summary>Opens the table of the enum t; its values are registered with RegVar getters.</summary>
        public void BeginEnum(Type t)
        {
            BeginClass(t, null);
        }

        public void EndEnum()
        {
            EndAny();
        }

        /// <summary>Opens a table of static functions named name in the current module.</summary>
        public void BeginStaticLibs(string name)
        {
            regPops.Push(OpenCurrent() + 1);
            OpenTable(name);
            NewClass(name);
        }

        public void EndStaticLibs()
        {
            EndAny();
        }

        /// <summary>Sets name in the open table to the C# function fn.</summary>
        public void RegFunction(string name, LuaCSFunction fn)
        {
            CheckOpen();
            PushWrapped(fn);
            LuaDLL.lua_rawsetfield(L, -2, name);
        }

        /// <summary>Registers a property of the open class: get(obj) and set(obj, value); either
        /// may be null.</summary>
        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            CheckOpen();
            if (get != null) SetAccessor(".get", name, get);
            if (set != null) SetAccessor(".set", name, set);
        }

        void SetAccessor(string which, string name, LuaCSFunction fn)
        {
            LuaDLL.lua_rawgetfield(L, -1, which);
            PushWrapped(fn);
            LuaDLL.lua_rawsetfield(L, -2, name);
            lua.Pop(1);
        }

        void CheckOpen()
        {
            if (regPops.Count == 0) throw new LuaException("RegFunction/RegVar outside of a Begin/End pair");
        }

        int OpenCurrent()
        {
            if (regPops.Count > 0) return 0;
            lua.PushGlobalTable();
            return 1;
        }

        void OpenTable(string name)
        {
            if (LuaDLL.lua_rawgetfield(L, -1, name) != LuaTypes.LUA_TTABLE)
            {
                lua.Pop(1);
                lua.NewTable();
                lua.PushCopy(-1);
                LuaDLL.lua_rawsetfield(L, -3, name);
            }
        }

        void NewClass(string name)
        {
            lua.RawGetInteger(LuaRegistry.Index, newclassRef);
            lua.PushCopy(-2);
            LuaDLL.lua_pushstring(L, name);
            if (lua.PCall(2, 0, 0) != LuaStatus.OK) throw PopError();
        }

        void EndAny()
        {
            if (regPops.Count == 0) throw new LuaException("End without Begin");
            lua.Pop(regPops.Pop());
        }

        void LinkBases()
        {
            for (int i = pendingBases.Count - 1; i >= 0; i--)
            {
                int baseRef = FindClass(pendingBases[i].Value);
                if (baseRef == 0) continue;
                lua.RawGetInteger(LuaRegistry.Index, pendingBases[i].Key);
                lua.RawGetInteger(LuaRegistry.Index, baseRef);
                LuaDLL.lua_rawsetfield(L, -2, ".base");
                lua.Pop(1);
                pendingBases.RemoveAt(i);
            }
        }

        int FindClass(Type t)
        {
            for (; t != null; t = t.BaseType)
                if (classes.TryGetValue(t, out int r)) return r;
            return 0;
        }

        /// <summary>Registry ref of the metatable for objects of type t; 0 for an enum with no
        /// registered table (pushed as a number).</summary>
        internal int MetatableOf(Type t)
        {
            if (metaCache.TryGetValue(t, out int r)) return r;
            if (t.IsArray) r = arrayMtRef;
            else if (t.IsEnum) r = classes.TryGetValue(t, out int e) ? e : 0;
            else r = FindClass(t);
            if (r == 0 && !t.IsEnum) r = objectMtRef;
            metaCache[t] = r;
            return r;
        }

        // ------------------------------------------------------------------ C# functions

        void PushRawFunction(LuaCSFunction fn)
        {
            KeraLua.LuaFunction f = new KeraLua.LuaFunction(fn);
            keepAlive.Add(f);
            lua.PushCFunction(f);
        }

        /// <summary>Pushes fn as a Lua function that raises the errors fn reports.</summary>
        internal void PushWrapped(LuaCSFunction fn)
        {
            lua.CheckStack(3);
            lua.RawGetInteger(LuaRegistry.Index, wrapRef);
            PushRawFunction(fn);
            if (lua.PCall(1, 1, 0) != LuaStatus.OK) throw PopError();
        }

        static int Gc(IntPtr L)
        {
            try
            {
                int id = ObjectTranslator.GetId(LuaDLL.Of(L), 1);
                if (id != 0) Get(L).translator.Remove(id);
            }
            catch (Exception) { }
            return 0;
        }

        static int ToString(IntPtr L)
        {
            try
            {
                object o = ToLua.ToObject(L, 1);
                LuaDLL.lua_pushstring(L, o == null ? "null" : o.ToString());
                return 1;
            }
            catch (Exception e) { return LuaDLL.toluaL_exception(L, e); }
        }

        static int Log(IntPtr L)
        {
            try
            {
                UnityEngine.Debug.Log(LuaDLL.lua_tostring(L, 1));
                return 0;
            }
            catch (Exception e) { return LuaDLL.toluaL_exception(L, e); }
        }

        static int ArrayIndex(IntPtr L)
        {
            try
            {
                Array a = (Array)ToLua.ToObject(L, 1);
                if (LuaDLL.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)
                {
                    int i = (int)LuaDLL.lua_tonumber(L, 2);
                    if (i < 0 || i >= a.Length) throw new LuaException("array index out of range: " + i);
                    ToLua.Push(L, a.GetValue(i));
                    return 1;
                }
                if (LuaDLL.lua_tostring(L, 2) == "Length")
                {
                    LuaDLL.lua_pushinteger(L, a.Length);
                    return 1;
                }
                LuaDLL.lua_pushnil(L);
                return 1;
            }
            catch (Exception e) { return LuaDLL.toluaL_exception(L, e); }
        }

        static int ArrayNewIndex(IntPtr L)
        {
            try
            {
                Array a = (Array)ToLua.ToObject(L, 1);
                int i = (int)LuaDLL.luaL_checknumber(L, 2);
                if (i < 0 || i >= a.Length) throw new LuaException("array index out of range: " + i);
                a.SetValue(ToLua.ToType(L, 3, a.GetType().GetElementType()), i);
                return 0;
            }
            catch (Exception e) { return LuaDLL.toluaL_exception(L, e); }
        }

        static int ArrayLen(IntPtr L)
        {
            try
            {
                LuaDLL.lua_pushinteger(L, ((Array)ToLua.ToObject(L, 1)).Length);
                return 1;
            }
            catch (Exception e) { return LuaDLL.toluaL_exception(L, e); }
        }

        /// <summary>__call of a C# delegate pushed to Lua: the arguments converted to its parameters.</summary>
        static int Invoke(IntPtr L)
        {
            try
            {
                if (!(ToLua.ToObject(L, 1) is Delegate d)) throw new LuaException("attempt to call a " + LuaDLL.luaL_typename(L, 1) + " value");
                var m = d.GetType().GetMethod("Invoke");
                var ps = m.GetParameters();
                object[] args = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++) args[i] = ToLua.ToType(L, i + 2, ps[i].ParameterType);
                object r = d.DynamicInvoke(args);
                if (m.ReturnType == typeof(void)) return 0;
                ToLua.Push(L, r);
                return 1;
            }
            catch (Exception e) { return LuaDLL.toluaL_exception(L, e); }
        }

        /// <summary>package.searchers entry: require("a.b") loads "a/b.lua" through ReadFile.</summary>
        static int Searcher(IntPtr L)
        {
            try
            {
                LuaState state = Get(L);
                string name = LuaDLL.luaL_checkstring(L, 1);
                if (name.EndsWith(".lua", StringComparison.OrdinalIgnoreCase)) name = name.Substring(0, name.Length - 4);
                string file = name.Replace('.', '/') + ".lua";
                byte[] code = state.ReadFile(file);
                if (code == null)
                {
                    LuaDLL.lua_pushstring(L, "\n\tno file '" + file + "' in the script loader");
                    return 1;
                }
                Lua lua = LuaDLL.Of(L);
                if (lua.LoadBuffer(StripBom(code), "@" + file) != LuaStatus.OK)
                {
                    string msg = LuaDLL.lua_tostring(L, -1);
                    lua.Pop(1);
                    throw new LuaException(msg);
                }
                LuaDLL.lua_pushstring(L, file);
                return 2;
            }
            catch (Exception e) { return LuaDLL.toluaL_exception(L, e); }
        }

        // ------------------------------------------------------------------ scripts

        /// <summary>Reads a script ("a/b.lua") through ScriptLoader.</summary>
        public virtual byte[] ReadFile(string fileName)
        {
            if (ScriptLoader != null)
            {
                byte[] b = ScriptLoader(fileName);
                if (b != null) return b;
            }
            return null;
        }

        static byte[] StripBom(byte[] b)
        {
            if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF)
            {
                byte[] r = new byte[b.Length - 3];
                Buffer.BlockCopy(b, 3, r, 0, r.Length);
                return r;
            }
            return b;
        }

        /// <summary>Runs a chunk; returns its results (numbers as double, tables as LuaTable...).</summary>
        public object[] DoString(string chunk, string chunkName = "LuaState.DoString")
        {
            return Run(Encoding.UTF8.GetBytes(chunk), chunkName);
        }

        public T DoString<T>(string chunk, string chunkName = "LuaState.DoString")
        {
            object[] r = DoString(chunk, chunkName);
            return r.Length == 0 ? default(T) : (T)ToLua.ConvertTo(r[0], typeof(T));
        }

        /// <summary>Lua's require(name) (module names use dots or slashes); returns the module value.</summary>
        public object Require(string fileName)
        {
            int top = BeginCall();
            lua.PushGlobalTable();
            LuaDLL.lua_rawgetfield(L, -1, "require");
            lua.Remove(-2);
            LuaDLL.lua_pushstring(L, fileName);
            object[] r = EndCall(top, 1);
            return r.Length > 0 ? r[0] : null;
        }

        object[] Run(byte[] code, string chunkName)
        {
            int top = BeginCall();
            if (lua.LoadBuffer(code, chunkName) != LuaStatus.OK)
            {
                string msg = LuaDLL.lua_tostring(L, -1);
                lua.SetTop(top);
                throw new LuaException(msg);
            }
            return EndCall(top, 0);
        }

        /// <summary>Pushes the error handler; returns the old top.</summary>
        internal int BeginCall()
        {
            CheckDisposed();
            int top = lua.GetTop();
            lua.CheckStack(32);
            lua.RawGetInteger(LuaRegistry.Index, tracebackRef);
            return top;
        }

        /// <summary>Calls the function and nargs above the handler, returns all results and
        /// restores the stack; throws LuaException on a Lua error.</summary>
        internal object[] EndCall(int top, int nargs)
        {
            if (lua.PCall(nargs, LuaDLL.LUA_MULTRET, top + 1) != LuaStatus.OK)
            {
                string msg = LuaDLL.lua_tostring(L, -1) ?? "error object is not a string";
                lua.SetTop(top);
                throw new LuaException(msg);
            }
            int n = lua.GetTop() - top - 1;
            object[] r = new object[n];
            for (int i = 0; i < n; i++) r[i] = ToLua.ToVarObject(L, top + 2 + i);
            lua.SetTop(top);
            return r;
        }

        internal LuaException PopError()
        {
            string msg = LuaDLL.lua_tostring(L, -1);
            lua.Pop(1);
            return new LuaException(msg);
        }

        // ------------------------------------------------------------------ globals

        /// <summary>Pushes the value at a dotted path ("a.b.c") from the globals.</summary>
        internal void PushPath(string path)
        {
            int top = BeginCall();
            lua.RawGetInteger(LuaRegistry.Index, getpathRef);
            LuaDLL.lua_pushstring(L, path);
            if (lua.PCall(1, 1, top + 1) != LuaStatus.OK)
            {
                string msg = LuaDLL.lua_tostring(L, -1);
                lua.SetTop(top);
                throw new LuaException(msg);
            }
            lua.Remove(-2);
        }

        /// <summary>The global function at a dotted path, or null.</summary>
        public LuaFunction GetFunction(string name, bool beLogMiss = true)
        {
            PushPath(name);
            if (lua.Type(-1) == LuaType.Function) return new LuaFunction(lua.Ref(LuaRegistry.Index), this);
            lua.Pop(1);
            if (beLogMiss) UnityEngine.Debug.LogWarning("Lua function " + name + " not exists");
            return null;
        }

        /// <summary>A global by dotted path; setting creates the missing tables on the way.</summary>
        public object this[string fullPath]
        {
            get
            {
                PushPath(fullPath);
                object o = ToLua.ToVarObject(L, -1);
                lua.Pop(1);
                return o;
            }
            set
            {
                int top = BeginCall();
                lua.RawGetInteger(LuaRegistry.Index, setpathRef);
                LuaDLL.lua_pushstring(L, fullPath);
                ToLua.Push(L, value);
                EndCall(top, 2);
            }
        }

        internal void PushTableGet(int tableRef, object key)
        {
            int top = BeginCall();
            lua.RawGetInteger(LuaRegistry.Index, gettRef);
            lua.RawGetInteger(LuaRegistry.Index, tableRef);
            ToLua.Push(L, key);
            if (lua.PCall(2, 1, top + 1) != LuaStatus.OK)
            {
                string msg = LuaDLL.lua_tostring(L, -1);
                lua.SetTop(top);
                throw new LuaException(msg);
            }
            lua.Remove(-2);
        }

        // ------------------------------------------------------------------ references and GC

        internal void Unref(int reference)
        {
            if (disposed || reference <= 0) return;
            lua.Unref(LuaRegistry.Index, reference);
        }

        /// <summary>Queues a reference dropped by a finalizer (any thread); freed in Collect.</summary>
        internal void DelayUnref(int reference)
        {
            if (!disposed) pendingUnref.Enqueue(reference);
        }

        /// <summary>Frees the references of LuaFunction/LuaTable objects the C# GC collected.</summary>
        public void Collect()
        {
            while (pendingUnref.TryDequeue(out int r)) Unref(r);
        }

        public int LuaGC(LuaGCOptions what, int data = 0)
        {
            CheckDisposed();
            return lua.GarbageCollector((LuaGC)(int)what, data);
        }

        void CheckDisposed()
        {
            if (disposed) throw new ObjectDisposedException("LuaState");
        }

        public bool IsDisposed => disposed;

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            lua.Close();
            LuaDLL.ForgetCache();
            lock (states)
            {
                states.Remove(L);
                if (mainState == this) mainState = null;
            }
            L = IntPtr.Zero;
            keepAlive.Clear();
        }
    }
}
