// Stand-in for the Game Framework core library (GameFramework.*): delegates, events, data tables, resources, UI, FSM, procedures.
using System;
using System.Collections;
using System.Collections.Generic;

namespace GameFramework
{
    public delegate void GameFrameworkAction();
    public delegate void GameFrameworkAction<in T>(T obj);
    public delegate void GameFrameworkAction<in T1, in T2>(T1 arg1, T2 arg2);
    public delegate void GameFrameworkAction<in T1, in T2, in T3>(T1 arg1, T2 arg2, T3 arg3);

    public class GameFrameworkException : Exception
    {
        public GameFrameworkException(string message) : base(message) { }
        public GameFrameworkException(string message, Exception innerException) : base(message, innerException) { }
    }

    public static class Log
    {
        public static void Info(object message) => UnityEngine.Debug.Log(message);
        public static void Warning(object message) => UnityEngine.Debug.LogWarning(message);
        public static void Error(object message) => UnityEngine.Debug.LogError(message);
    }

    public static partial class Utility
    {
        public static partial class Json
        {
            public interface IJsonHelper
            {
                string ToJson(object obj);
                T ToObject<T>(string json);
                object ToObject(Type objectType, string json);
            }
        }
    }
}

namespace GameFramework.Event
{
    public abstract class BaseEventArgs : EventArgs
    {
        public abstract int Id { get; }
        public virtual void Clear() { }
    }

    public abstract class GameEventArgs : BaseEventArgs { }
}

namespace GameFramework.DataTable
{
    public interface IDataRow
    {
        int Id { get; }
        void ParseDataRow(string dataRowText);
    }

    public interface IDataTable<T> : IEnumerable<T> where T : IDataRow
    {
        string Name { get; }
        Type Type { get; }
        int Count { get; }
        bool HasDataRow(int id);
        T GetDataRow(int id);
        T[] GetAllDataRows();
        T[] GetDataRows(Predicate<T> condition);
    }

    internal interface IDataTableBase { Type Type { get; } string Name { get; } }

    internal sealed class DataTable<T> : IDataTable<T>, IDataTableBase where T : IDataRow
    {
        private readonly SortedDictionary<int, T> rows = new SortedDictionary<int, T>();
        public DataTable(string name) { Name = name ?? ""; }
        public string Name { get; }
        public Type Type => typeof(T);
        public int Count => rows.Count;
        public bool HasDataRow(int id) => rows.ContainsKey(id);
        public T GetDataRow(int id) => rows.TryGetValue(id, out T row) ? row : default(T);
        public T[] GetAllDataRows() => new List<T>(rows.Values).ToArray();
        public T[] GetDataRows(Predicate<T> condition)
        {
            if (condition == null) throw new GameFrameworkException("Condition is invalid.");
            List<T> list = new List<T>();
            foreach (T row in rows.Values) if (condition(row)) list.Add(row);
            return list.ToArray();
        }
        internal void AddDataRow(T row)
        {
            if (rows.ContainsKey(row.Id)) throw new GameFrameworkException($"Already exist '{row.Id}' in data table '{typeof(T).FullName}'.");
            rows.Add(row.Id, row);
        }
        public IEnumerator<T> GetEnumerator() => rows.Values.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace GameFramework.Localization
{
    public enum Language
    {
        Unspecified = 0, Afrikaans, Albanian, Arabic, Basque, Belarusian, Bulgarian, Catalan, ChineseSimplified, ChineseTraditional,
        Croatian, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, Georgian, German, Greek, Hebrew, Hungarian,
        Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Macedonian, Malayalam, Norwegian, Persian, Polish,
        PortugueseBrazil, PortuguesePortugal, Romanian, Russian, SerboCroatian, SerbianCyrillic, SerbianLatin, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese
    }
}

namespace GameFramework.Resource
{
    public enum LoadResourceStatus { Success = 0, NotExist, NotReady, DependencyError, TypeError, AssetError }

    public delegate void LoadAssetSuccessCallback(string assetName, object asset, float duration, object userData);
    public delegate void LoadAssetFailureCallback(string assetName, LoadResourceStatus status, string errorMessage, object userData);

    public sealed class LoadAssetCallbacks
    {
        public LoadAssetCallbacks(LoadAssetSuccessCallback loadAssetSuccessCallback, LoadAssetFailureCallback loadAssetFailureCallback)
        {
            LoadAssetSuccessCallback = loadAssetSuccessCallback ?? throw new GameFrameworkException("Load asset success callback is invalid.");
            LoadAssetFailureCallback = loadAssetFailureCallback;
        }
        public LoadAssetSuccessCallback LoadAssetSuccessCallback { get; }
        public LoadAssetFailureCallback LoadAssetFailureCallback { get; }
    }
}

namespace GameFramework.UI
{
    public interface IUIGroupHelper
    {
        void SetDepth(int depth);
    }

    public interface IUIForm
    {
        int SerialId { get; }
        string UIFormAssetName { get; }
        object Handle { get; }
        IUIGroup UIGroup { get; }
        int DepthInUIGroup { get; }
        bool PauseCoveredUIForm { get; }
    }

    public interface IUIGroup
    {
        string Name { get; }
        int Depth { get; set; }
        bool Pause { get; set; }
        int UIFormCount { get; }
        IUIForm CurrentUIForm { get; }
        IUIGroupHelper Helper { get; }
        bool HasUIForm(int serialId);
        bool HasUIForm(string uiFormAssetName);
        IUIForm GetUIForm(int serialId);
        IUIForm GetUIForm(string uiFormAssetName);
        IUIForm[] GetAllUIForms();
    }
}

namespace GameFramework.Fsm
{
    public interface IFsm<T> where T : class
    {
        string Name { get; }
        T Owner { get; }
        FsmState<T> CurrentState { get; }
        float CurrentStateTime { get; }
        bool HasData(string name);
        object GetData(string name);
        void SetData(string name, object data);
        bool RemoveData(string name);
    }

    public abstract class FsmState<T> where T : class
    {
        protected internal virtual void OnInit(IFsm<T> fsm) { }
        protected internal virtual void OnEnter(IFsm<T> fsm) { }
        protected internal virtual void OnUpdate(IFsm<T> fsm, float elapseSeconds, float realElapseSeconds) { }
        protected internal virtual void OnLeave(IFsm<T> fsm, bool isShutdown) { }
        protected internal virtual void OnDestroy(IFsm<T> fsm) { }
    }

    // One running state machine: states are created on first use, entered and left in order.
    internal sealed class Fsm<T> : IFsm<T> where T : class
    {
        private readonly Dictionary<Type, FsmState<T>> states = new Dictionary<Type, FsmState<T>>();
        private readonly Dictionary<string, object> data = new Dictionary<string, object>();
        public Fsm(string name, T owner) { Name = name ?? ""; Owner = owner; }
        public string Name { get; }
        public T Owner { get; }
        public FsmState<T> CurrentState { get; private set; }
        public float CurrentStateTime { get; private set; }
        public bool IsDestroyed { get; private set; }
        public bool HasData(string name) => data.ContainsKey(name);
        public object GetData(string name) => data.TryGetValue(name, out object v) ? v : null;
        public void SetData(string name, object value) => data[name] = value;
        public bool RemoveData(string name) => data.Remove(name);

        public FsmState<T> GetState(Type stateType)
        {
            if (stateType == null || !typeof(FsmState<T>).IsAssignableFrom(stateType) || stateType.IsAbstract)
                throw new GameFrameworkException($"State type '{stateType}' is invalid.");
            if (!states.TryGetValue(stateType, out FsmState<T> state))
            {
                state = (FsmState<T>)Activator.CreateInstance(stateType, true);
                states.Add(stateType, state);
                state.OnInit(this);
            }
            return state;
        }

        public void Start(Type stateType)
        {
            if (CurrentState != null) throw new GameFrameworkException("FSM is running, can not start again.");
            FsmState<T> state = GetState(stateType);
            CurrentStateTime = 0f;
            CurrentState = state;
            state.OnEnter(this);
        }


        public void Update(float elapseSeconds, float realElapseSeconds)
        {
            if (CurrentState == null || IsDestroyed) return;
            CurrentStateTime += elapseSeconds;
            CurrentState.OnUpdate(this, elapseSeconds, realElapseSeconds);
        }

        public void Shutdown()
        {
            if (IsDestroyed) return;
            IsDestroyed = true;
            CurrentState?.OnLeave(this, true);
            foreach (FsmState<T> state in states.Values) state.OnDestroy(this);
            CurrentState = null;
        }
    }
}

namespace GameFramework.Procedure
{
    public interface IProcedureManager
    {
        ProcedureBase CurrentProcedure { get; }
    }

    public abstract class ProcedureBase : Fsm.FsmState<IProcedureManager> { }
}
