// Stand-in for UnityEngine.Transform and RectTransform: the hierarchy with translation/rotation/scale composition.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform par;
        Vector3 lpos, lscale = Vector3.one;
        Quaternion lrot = Quaternion.identity;

        internal void CopyFrom(Transform t)
        {
            lpos = t.lpos; lrot = t.lrot; lscale = t.lscale; par = t.par;
            if (par != null) par.children[par.children.IndexOf(t)] = this;
            children.AddRange(t.children);
            foreach (var c in children) c.par = this;
            t.children.Clear();
            if (t is RectTransform a && this is RectTransform b) b.CopyRect(a);
        }

        public Transform parent { get => par; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.par != null) t = t.par; return t; } }
        public int childCount => children.Count;
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == par && p is not null) return;
            for (var t = p; t != null; t = t.par) if (t == this) return;
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            var before = EngineLoop.ActiveStates(gameObject);
            SetParentRaw(p);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                var ps = par != null ? par.lossyScale : Vector3.one;
                lscale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            EngineLoop.ApplyActivation(before);
        }
        static float Div(float a, float b) => b == 0 ? a : a / b;
        internal void SetParentRaw(Transform p)
        {
            if (par != null) par.children.Remove(this);
            par = p is null || p.destroyed ? null : p;
            if (par != null) par.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            if (index < children.Count && index >= 0) return children[index];
            // On a placeholder object, an index from childCount up to 999 makes placeholder
            // children up to that index instead of throwing as Unity does.
            if (gameObject.placeholder && index >= 0 && index < 1000)
            {
                while (children.Count <= index) Placeholder.Child(this, name + "_" + children.Count);
                return children[index];
            }
            throw new UnityException("Transform child out of bounds");
        }
        public Transform Find(string path)
        {
            var t = FindExisting(path);
            if (t != null || !gameObject.placeholder) return t;
            t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                var next = t.FindExisting(part);
                // Where a path part is missing under a placeholder object, a placeholder child of
                // that name is made; Unity's Find would return null.
                if (next == null)
                {
                    if (!t.gameObject.placeholder) return null;
                    next = Placeholder.Child(t, part);
                }
                t = next;
            }
            return t;
        }
        internal Transform FindExisting(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                if (part == "..") { t = t.par; if (t == null) return null; continue; }
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void SetSiblingIndex(int index)
        {
            // A transform with no parent keeps its place. Unity would reorder it among the scene's
            // root objects.
            if (par == null) return;
            par.children.Remove(this);
            par.children.Insert(Math.Max(0, Math.Min(index, par.children.Count)), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public Vector3 localPosition { get => lpos; set => lpos = value; }
        public Quaternion localRotation { get => lrot; set => lrot = value.Normalized(); }
        public Vector3 localScale { get => lscale; set => lscale = value; }
        public Vector3 localEulerAngles { get => lrot.eulerAngles; set => lrot = Quaternion.Euler(value); }
        public Vector3 position
        {
            get => par == null ? lpos : par.TransformPoint(lpos);
            set => lpos = par == null ? value : par.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => par == null ? lrot : par.rotation * lrot;
            set => lrot = (par == null ? value : Quaternion.Inverse(par.rotation) * value).Normalized();
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => par == null ? lscale : Vector3.Scale(par.lossyScale, lscale);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        public Vector3 TransformPoint(Vector3 p)
        {
            var v = lpos + lrot * Vector3.Scale(lscale, p);
            return par == null ? v : par.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (par != null) p = par.InverseTransformPoint(p);
            var v = Quaternion.Inverse(lrot) * (p - lpos);
            return new Vector3(Div(v.x, lscale.x), Div(v.y, lscale.y), Div(v.z, lscale.z));
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

        public void Translate(Vector3 t) => position += TransformDirection(t);
        public void Translate(Vector3 t, Space relativeTo) => position += relativeTo == Space.World ? t : TransformDirection(t);
        public void Rotate(Vector3 euler) => localRotation = lrot * Quaternion.Euler(euler);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        internal void CopyRect(RectTransform o) { anchorMin = o.anchorMin; anchorMax = o.anchorMax; pivot = o.pivot; sizeDelta = o.sizeDelta; }

        Vector2 ParentSize => parent is RectTransform p ? p.rect.size : new Vector2(Screen.width, Screen.height);
        public Rect rect
        {
            get
            {
                var ps = ParentSize;
                var size = sizeDelta + Vector2.Scale(anchorMax - anchorMin, ps);
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }
        // The anchored position is kept as the local x/y (anchor reference point at the parent's pivot).
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            var ps = ParentSize;
            var s = sizeDelta;
            if (axis == Axis.Horizontal) s.x = size - ps.x * (anchorMax.x - anchorMin.x);
            else s.y = size - ps.y * (anchorMax.y - anchorMin.y);
            sizeDelta = s;
        }
    }
}
