// Stand-in for XLua (Lua scripting for Unity): hands the Lua code to the MoonSharp interpreter.
using System;
using System.Linq;
using System.Linq.Expressions;
using MoonSharp.Interpreter;

namespace XLua
{
    public class LuaEnv
    {
        internal readonly Script Script;

        public LuaEnv()
        {
            UserData.RegistrationPolicy = MoonSharp.Interpreter.Interop.InteropRegistrationPolicy.Automatic;
            Script = new Script(CoreModules.Preset_Complete);
            Global = new LuaTable(this, Script.Globals);
        }

        public LuaTable Global { get; private set; }

        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            return LuaTable.ToObjects(Script.DoString(chunk, env == null ? null : env.Table, chunkName));
        }

        public LuaTable NewTable() { return new LuaTable(this, new Table(Script)); }
    }

    public abstract class LuaBase : IDisposable
    {
        protected readonly LuaEnv luaEnv;
        protected LuaBase(LuaEnv env) { luaEnv = env; }
        /// <summary>
        /// This does nothing, and LuaEnv has no Dispose at all; in XLua, disposing a LuaTable or
        /// LuaFunction releases the Lua reference it holds.
        /// </summary>
        public virtual void Dispose() { }

        internal DynValue ToLua(object value)
        {
            if (value == null) return DynValue.Nil;
            if (value is LuaTable t) return DynValue.NewTable(t.Table);
            if (value is LuaFunction f) return f.Function;
            if (value is DynValue d) return d;
            return DynValue.FromObject(luaEnv.Script, value);
        }

        internal object FromLua(DynValue v, Type type)
        {
            if (v == null || v.IsNil()) return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            if (type == typeof(LuaTable) && v.Type == DataType.Table) return new LuaTable(luaEnv, v.Table);
            if (type == typeof(LuaFunction) && v.Type == DataType.Function) return new LuaFunction(luaEnv, v);
            if (typeof(Delegate).IsAssignableFrom(type) && v.Type == DataType.Function) return new LuaFunction(luaEnv, v).Cast(type);
            if (type == typeof(object))
                return v.Type == DataType.Table ? new LuaTable(luaEnv, v.Table) : v.Type == DataType.Function ? new LuaFunction(luaEnv, v) : v.ToObject();
            return v.ToObject(type);
        }

        internal static object[] ToObjects(DynValue r)
        {
            if (r == null || r.Type == DataType.Void) return null;
            return (r.Type == DataType.Tuple ? r.Tuple : new[] { r }).Select(d => d.ToObject()).ToArray();
        }
    }

    public class LuaTable : LuaBase
    {
        internal readonly Table Table;
        internal LuaTable(LuaEnv env, Table table) : base(env) { Table = table; }

        public void Get<TKey, TValue>(TKey key, out TValue value) { value = Get<TKey, TValue>(key); }
        public TValue Get<TKey, TValue>(TKey key) { return (TValue)FromLua(Table.Get(ToLua(key)), typeof(TValue)); }
        public void Set<TKey, TValue>(TKey key, TValue value) { Table.Set(ToLua(key), ToLua(value)); }
        public void SetMetaTable(LuaTable metaTable) { Table.MetaTable = metaTable == null ? null : metaTable.Table; }
        public override string ToString() { return "table :" + Table.ReferenceID; }
    }

    public class LuaFunction : LuaBase
    {
        internal readonly DynValue Function;
        internal LuaFunction(LuaEnv env, DynValue function) : base(env) { Function = function; }

        internal object Invoke(object[] args, Type returnType)
        {
            DynValue r = luaEnv.Script.Call(Function, args.Select(ToLua).ToArray());
            if (returnType == typeof(void)) return null;
            return FromLua(r.Type == DataType.Tuple ? (r.Tuple.Length > 0 ? r.Tuple[0] : DynValue.Nil) : r, returnType);
        }

        // Builds a delegate of the asked type whose call runs this Lua function.
        internal Delegate Cast(Type delegateType)
        {
            var invoke = delegateType.GetMethod("Invoke");
            var ps = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            Expression call = Expression.Call(Expression.Constant(this), typeof(LuaFunction).GetMethod(nameof(Invoke), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object)))), Expression.Constant(invoke.ReturnType));
            Expression body = invoke.ReturnType == typeof(void) ? call : Expression.Convert(call, invoke.ReturnType);
            return Expression.Lambda(delegateType, body, ps).Compile();
        }
    }
}
