// Stand-in for Unity Game Framework's UI manager (UIComponent, UI groups, UIForm, UIFormLogic, UI group helpers).
using System;
using System.Collections.Generic;
using System.Linq;
using GameFramework;
using GameFramework.UI;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// UIComponent opens each form under its group's object and then asks the group to Refresh,
    /// which walks the forms from the top down, handing out pause, cover, resume and reveal and
    /// giving each its depth. A closed form's object is kept and reused by asset name. Each UIForm
    /// forwards its calls to the first UIFormLogic on its object.
    /// </summary>
    public abstract class UIGroupHelperBase : MonoBehaviour, IUIGroupHelper
    {
        public abstract void SetDepth(int depth);
    }

    public class DefaultUIGroupHelper : UIGroupHelperBase
    {
        public override void SetDepth(int depth) { }
    }

    // Forms are kept top first; Refresh hands out pause/cover and resume/reveal as GF's UI group does.
    public sealed class UIGroup : IUIGroup
    {
        private sealed class Info { public UIForm Form; public bool Paused = true, Covered = true; }
        private readonly LinkedList<Info> infos = new LinkedList<Info>();
        private int depth;

        internal UIGroup(string name, int depth, UIGroupHelperBase helper) { Name = name; Helper = helper; this.depth = depth; helper.SetDepth(depth); }

        public string Name { get; }
        public IUIGroupHelper Helper { get; }
        internal Transform Root => ((UIGroupHelperBase)Helper).transform;
        public int Depth => depth;

        public bool HasUIForm(string uiFormAssetName) => infos.Any(i => i.Form.UIFormAssetName == uiFormAssetName);
        public IUIForm[] GetAllUIForms() => infos.Select(i => (IUIForm)i.Form).ToArray();

        private Info Find(UIForm form) => infos.FirstOrDefault(i => i.Form == (object)form)
            ?? throw new GameFrameworkException($"Can not find UI form info for serial id '{form.SerialId}', UI form asset name is '{form.UIFormAssetName}'.");

        internal void AddUIForm(UIForm form) => infos.AddFirst(new Info { Form = form });

        internal void RemoveUIForm(UIForm form)
        {
            Info info = Find(form);
            if (!info.Covered) { info.Covered = true; form.OnCover(); }
            if (!info.Paused) { info.Paused = true; form.OnPause(); }
            infos.Remove(info);
        }

        internal void Refresh()
        {
            bool pauseBelow = false, cover = false;
            int d = infos.Count;
            foreach (Info info in infos.ToArray())
            {
                if (!infos.Contains(info)) continue;
                info.Form.OnDepthChanged(Depth, d--);
                if (pauseBelow)
                {
                    if (!info.Covered) { info.Covered = true; info.Form.OnCover(); }
                    if (!info.Paused) { info.Paused = true; info.Form.OnPause(); }
                    continue;
                }
                if (info.Paused) { info.Paused = false; info.Form.OnResume(); }
                if (info.Form.PauseCoveredUIForm) pauseBelow = true;
                if (cover)
                {
                    if (!info.Covered) { info.Covered = true; info.Form.OnCover(); }
                }
                else
                {
                    if (info.Covered) { info.Covered = false; info.Form.OnReveal(); }
                    cover = true;
                }
            }
        }

        internal void Update(float elapseSeconds, float realElapseSeconds)
        {
            foreach (Info info in infos.ToArray())
                if (infos.Contains(info) && !info.Paused && info.Form != null) info.Form.OnUpdate(elapseSeconds, realElapseSeconds);
        }
    }

    public sealed class UIComponent : GameFrameworkComponent
    {
        private sealed class Loading { public int SerialId; public string AssetName; public UIGroup Group; public bool PauseCovered; public object UserData; }

        public string UIGroupHelperTypeName = typeof(DefaultUIGroupHelper).FullName;
        private readonly List<UIGroup> groups = new List<UIGroup>();
        private readonly List<Loading> loading = new List<Loading>();
        private readonly List<UIForm> freeInstances = new List<UIForm>();
        private Transform instanceRoot;
        private int serial;

        // The root of all group objects: a child "UI Form Instances" of this component's object.
        internal Transform InstanceRoot => instanceRoot;

        protected override void Awake()
        {
            base.Awake();
            instanceRoot = new GameObject("UI Form Instances", typeof(RectTransform)).transform;
            instanceRoot.SetParent(transform);
            instanceRoot.localScale = Vector3.one;
        }

        public bool HasUIGroup(string uiGroupName) => groups.Any(g => g.Name == uiGroupName);
        public IUIGroup[] GetAllUIGroups() => groups.ToArray();

        public bool AddUIGroup(string uiGroupName, int depth = 0)
        {
            if (string.IsNullOrEmpty(uiGroupName)) throw new GameFrameworkException("UI group name is invalid.");
            if (HasUIGroup(uiGroupName)) return false;
            Type helperType = ProcedureComponent.FindType(UIGroupHelperTypeName);
            if (helperType == null || !typeof(UIGroupHelperBase).IsAssignableFrom(helperType)) throw new GameFrameworkException($"Can not find UI group helper type '{UIGroupHelperTypeName}'.");
            GameObject go = new GameObject("UI Group - " + uiGroupName, typeof(RectTransform));
            go.transform.SetParent(InstanceRoot);
            go.transform.localScale = Vector3.one;
            groups.Add(new UIGroup(uiGroupName, depth, (UIGroupHelperBase)go.AddComponent(helperType)));
            return true;
        }

        public int OpenUIForm(string uiFormAssetName, string uiGroupName) => OpenUIForm(uiFormAssetName, uiGroupName, 0, false, null);
        public int OpenUIForm(string uiFormAssetName, string uiGroupName, bool pauseCoveredUIForm, object userData = null) => OpenUIForm(uiFormAssetName, uiGroupName, 0, pauseCoveredUIForm, userData);

        // A free instance of the asset is reused at once (no OnInit); a new one is loaded and opened on the next frame.
        public int OpenUIForm(string uiFormAssetName, string uiGroupName, int priority, bool pauseCoveredUIForm, object userData)
        {
            if (string.IsNullOrEmpty(uiFormAssetName)) throw new GameFrameworkException("UI form asset name is invalid.");
            if (string.IsNullOrEmpty(uiGroupName)) throw new GameFrameworkException("UI group name is invalid.");
            UIGroup group = groups.FirstOrDefault(g => g.Name == uiGroupName) ?? throw new GameFrameworkException($"UI group '{uiGroupName}' is not exist.");
            int serialId = ++serial;
            freeInstances.RemoveAll(f => f == null);
            UIForm free = freeInstances.FirstOrDefault(f => f.UIFormAssetName == uiFormAssetName);
            if (free != null)
            {
                freeInstances.Remove(free);
                InternalOpen(serialId, uiFormAssetName, group, free.gameObject, pauseCoveredUIForm, false, userData);
            }
            else loading.Add(new Loading { SerialId = serialId, AssetName = uiFormAssetName, Group = group, PauseCovered = pauseCoveredUIForm, UserData = userData });
            return serialId;
        }

        private void InternalOpen(int serialId, string assetName, UIGroup group, GameObject instance, bool pauseCovered, bool isNewInstance, object userData)
        {
            instance.transform.SetParent(group.Root);
            instance.transform.localScale = Vector3.one;
            UIForm form = instance.GetOrAddComponent<UIForm>();
            form.OnInit(serialId, assetName, group, pauseCovered, isNewInstance, userData);
            group.AddUIForm(form);
            form.OnOpen(userData);
            group.Refresh();
        }

        public bool IsLoadingUIForm(string uiFormAssetName) => loading.Any(l => l.AssetName == uiFormAssetName);
        public bool HasUIForm(string uiFormAssetName) => groups.Any(g => g.HasUIForm(uiFormAssetName));
        public UIForm[] GetAllLoadedUIForms() => groups.SelectMany(g => g.GetAllUIForms()).Cast<UIForm>().ToArray();

        /// <summary>
        /// Only closing by form exists here; the real component can also close a form by its serial
        /// id.
        /// </summary>
        public void CloseUIForm(UIForm uiForm)
        {
            if (uiForm == null) throw new GameFrameworkException("UI form is invalid.");
            UIGroup group = (UIGroup)uiForm.UIGroup ?? throw new GameFrameworkException("UI group is invalid.");
            group.RemoveUIForm(uiForm);
            uiForm.OnClose(null);
            group.Refresh();
            freeInstances.Add(uiForm);
        }

        internal void LoadPending()
        {
            foreach (Loading l in loading.ToArray())
            {
                if (!loading.Remove(l)) continue;
                InternalOpen(l.SerialId, l.AssetName, l.Group, Placeholder.Create(l.AssetName), l.PauseCovered, true, l.UserData);
            }
        }

        private void Update()
        {
            LoadPending();
            foreach (UIGroup g in groups.ToArray()) g.Update(Time.deltaTime, Time.unscaledDeltaTime);
        }
    }

    public sealed class UIForm : MonoBehaviour, IUIForm
    {
        public int SerialId { get; private set; }
        public string UIFormAssetName { get; private set; }
        public IUIGroup UIGroup { get; private set; }
        public bool PauseCoveredUIForm { get; private set; }
        public UIFormLogic Logic { get; private set; }

        // Logic calls are guarded as in UGF: an exception in a form is logged and the manager goes on.
        private void Call(string what, Action<UIFormLogic> call)
        {
            if (Logic == null) return;
            try { call(Logic); }
            catch (Exception ex) { Debug.LogError($"UI form '[{SerialId}]{UIFormAssetName}' {what} with exception '{ex}'."); }
        }

        internal void OnInit(int serialId, string uiFormAssetName, IUIGroup uiGroup, bool pauseCoveredUIForm, bool isNewInstance, object userData)
        {
            SerialId = serialId;
            UIFormAssetName = uiFormAssetName;
            UIGroup = uiGroup;
            PauseCoveredUIForm = pauseCoveredUIForm;
            if (!isNewInstance) return;
            Logic = GetComponents<UIFormLogic>().FirstOrDefault();
            if (Logic == null) { Debug.LogError($"UI form '{uiFormAssetName}' can not get UI form logic."); return; }
            Logic.UIForm = this;
            Call("OnInit", l => l.OnInit(userData));
        }

        internal void OnOpen(object userData) => Call("OnOpen", l => l.OnOpen(userData));
        internal void OnClose(object userData) => Call("OnClose", l => l.OnClose(userData));
        internal void OnPause() => Call("OnPause", l => l.OnPause());
        internal void OnResume() => Call("OnResume", l => l.OnResume());
        internal void OnCover() => Call("OnCover", l => l.OnCover());
        internal void OnReveal() => Call("OnReveal", l => l.OnReveal());
        internal void OnUpdate(float elapseSeconds, float realElapseSeconds) => Call("OnUpdate", l => l.OnUpdate(elapseSeconds, realElapseSeconds));
        internal void OnDepthChanged(int uiGroupDepth, int depthInUIGroup)
        {
            Call("OnDepthChanged", l => l.OnDepthChanged(uiGroupDepth, depthInUIGroup));
        }
    }

    public abstract class UIFormLogic : MonoBehaviour
    {
        private bool available, visible;
        private Transform cachedTransform;
        private int originalLayer;

        public UIForm UIForm { get; internal set; }
        public string Name => gameObject.name;

        public bool Visible
        {
            get => available && visible;
            set
            {
                if (!available) { Log.Warning($"UI form '{Name}' is not available."); return; }
                if (visible == value) return;
                visible = value;
                InternalSetVisible(value);
            }
        }

        protected virtual void InternalSetVisible(bool visible) => gameObject.SetActive(visible);

        protected internal virtual void OnInit(object userData)
        {
            if (cachedTransform == null) cachedTransform = transform;
            originalLayer = gameObject.layer;
        }
        protected internal virtual void OnOpen(object userData) { available = true; Visible = true; }
        protected internal virtual void OnClose(object userData) { gameObject.SetLayerRecursively(originalLayer); Visible = false; available = false; }
        protected internal virtual void OnPause() { Visible = false; }
        protected internal virtual void OnResume() { Visible = true; }
        protected internal virtual void OnCover() { }
        protected internal virtual void OnReveal() { }
        /// <summary>
        /// Nothing in this stub ever calls OnRefocus, as it has no RefocusUIForm; the real manager
        /// calls it when a form is refocused.
        /// </summary>
        protected internal virtual void OnRefocus(object userData) { }
        protected internal virtual void OnUpdate(float elapseSeconds, float realElapseSeconds) { }
        protected internal virtual void OnDepthChanged(int uiGroupDepth, int depthInUIGroup) { }
    }
}
