// Stand-in for the Game Framework core library (GameFramework.*): delegates, events, data tables, resources, UI, FSM, procedures.
using System;
using System.Collections;
using System.Collections.Generic;

namespace GameFramework
{
    /// <summary>
    /// Core types the other stub files build on: logging straight to Unity's console, data tables
    /// keyed by row id, and a state machine that creates each state on first use and runs it from
    /// Start until Shutdown.
    /// </summary>
    public delegate void GameFrameworkAction();
    public delegate void GameFrameworkAction<in T>(T obj);
    public delegate void GameFrameworkAction<in T1, in T2>(T1 arg1, T2 arg2);

    public class GameFrameworkException : Exception
    {
        public GameFrameworkException(string message) : base(message) { }
        public GameFrameworkException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Only Info, Warning and Error exist here, each writing straight to Unity's console; the real
    /// Log also has Debug and Fatal.
    /// </summary>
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
            public interface IJsonHelper { }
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
        T GetDataRow(int id);
        T[] GetAllDataRows();
    }

    internal interface IDataTableBase { }

    internal sealed class DataTable<T> : IDataTable<T>, IDataTableBase where T : IDataRow
    {
        private readonly SortedDictionary<int, T> rows = new SortedDictionary<int, T>();
        public T GetDataRow(int id) => rows.TryGetValue(id, out T row) ? row : default(T);
        public T[] GetAllDataRows() => new List<T>(rows.Values).ToArray();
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
        /// <summary>
        /// Only English is defined in this stub; the real enum lists many languages.
        /// </summary>
        English = 14
    }
}

namespace GameFramework.Resource
{
    public enum LoadResourceStatus { Success = 0, NotExist }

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
    public interface IUIGroupHelper { }

    public interface IUIForm { }

    public interface IUIGroup
    {
        int Depth { get; }
        IUIForm[] GetAllUIForms();
    }
}

namespace GameFramework.Fsm
{
    public interface IFsm<T> where T : class { }

    /// <summary>
    /// This stub has no ChangeState, unlike the real FsmState, so a machine stays in the state it
    /// was started with until Shutdown.
    /// </summary>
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
        public FsmState<T> CurrentState { get; private set; }
        public float CurrentStateTime { get; private set; }
        public bool IsDestroyed { get; private set; }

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
    public interface IProcedureManager { }

    public abstract class ProcedureBase : Fsm.FsmState<IProcedureManager> { }
}
