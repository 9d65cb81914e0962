// Stand-in for ToLua's LuaDelegate: base of the generated *_Event classes in DelegateFactory; holds
// the Lua function (and the table passed as self for CallWithSelf) a C# delegate calls. Two are
// equal when they call the same Lua function with the same self.
using System.Reflection;

namespace LuaInterface
{
    public class LuaDelegate
    {
        public LuaFunction func;
        public LuaTable self;
        public MethodInfo method;

        public LuaDelegate(LuaFunction func)
        {
            this.func = func;
        }

        public LuaDelegate(LuaFunction func, LuaTable self)
        {
            this.func = func;
            this.self = self;
        }

        public override bool Equals(object o) => o is LuaDelegate d && func == d.func && self == d.self;

        public override int GetHashCode() => (func?.GetHashCode() ?? 0) ^ (self?.GetHashCode() ?? 0);
    }
}
