// Stand-in for the Unity engine: Transform and RectTransform (hierarchy, local and world pose).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Transform parent_;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 m_localPosition;
		Quaternion m_localRotation = Quaternion.identity;
		Vector3 m_localEuler;
		Vector3 m_localScale = Vector3.one;
		public bool hasChanged;

		internal void CopyFrom(Transform old)
		{
			parent_ = old.parent_;
			if (parent_ != null) parent_.children[parent_.children.IndexOf(old)] = this;
			children.AddRange(old.children);
			foreach (Transform c in children) c.parent_ = this;
			m_localPosition = old.m_localPosition; m_localRotation = old.m_localRotation; m_localEuler = old.m_localEuler; m_localScale = old.m_localScale;
			old.destroyed = true;
		}

		public Transform parent { get { return parent_; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t.parent_ != null) t = t.parent_; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
		/// <summary>
		/// Without a parent this gives 0, and SetSiblingIndex below then does nothing. In Unity,
		/// root objects are ordered among the other roots of their scene.
		/// </summary>
		public int GetSiblingIndex() { return parent_ == null ? 0 : parent_.children.IndexOf(this); }
		public void SetSiblingIndex(int index)
		{
			if (parent_ == null) return;
			parent_.children.Remove(this);
			parent_.children.Insert(Mathf.Clamp(index, 0, parent_.children.Count), this);
		}
		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parent_) if (t == p) return true; return false; }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parent_) return;
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			if (parent_ != null) parent_.children.Remove(this);
			parent_ = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			bool nowActive = gameObject.activeInHierarchy;
			if (wasActive != nowActive) EngineHost.ActivationChanged(gameObject, nowActive);
		}
		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; hasChanged = true; } }
		public Quaternion localRotation
		{
			get { return m_localRotation; }
			set { m_localRotation = value; m_localEuler = value.eulerAngles; hasChanged = true; }
		}
		/// <summary>The angles as set, read back within 0..360 as in Unity (-90 reads 270).</summary>
		public Vector3 localEulerAngles
		{
			get { return new Vector3(Mathf.Repeat(m_localEuler.x, 360f), Mathf.Repeat(m_localEuler.y, 360f), Mathf.Repeat(m_localEuler.z, 360f)); }
			set { m_localEuler = value; m_localRotation = Quaternion.Euler(value); hasChanged = true; }
		}
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; hasChanged = true; } }

		public Vector3 lossyScale
		{
			// This multiplies the local scales up the chain component by component and leaves out
			// rotation. Unity's lossyScale comes from the world matrix, so it differs under a
			// rotated parent that is scaled unevenly.
			get { Vector3 s = m_localScale; return parent_ == null ? s : Vector3.Scale(parent_.lossyScale, s); }
		}
		public Vector3 position
		{
			get { return parent_ == null ? m_localPosition : parent_.TransformPoint(m_localPosition); }
			set { localPosition = parent_ == null ? value : parent_.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parent_ == null ? m_localRotation : parent_.rotation * m_localRotation; }
			set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}
		public Vector3 eulerAngles
		{
			get { return parent_ == null ? localEulerAngles : rotation.eulerAngles; }
			set { if (parent_ == null) localEulerAngles = value; else rotation = Quaternion.Euler(value); }
		}

		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Translate(Vector3 t) { Translate(t, Space.Self); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(Vector3 t, Space relativeTo) { position += relativeTo == Space.World ? t : TransformDirection(t); }
		public void Translate(Vector3 t, Transform relativeTo) { position += relativeTo == null ? t : relativeTo.TransformDirection(t); }
		public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		/// <summary>As in Unity, the euler angles read after a rotation lie in [0, 360).</summary>
		public void Rotate(Vector3 euler, Space relativeTo)
		{
			if (relativeTo == Space.Self)
			{
				Vector3 e = m_localEuler + euler;
				localEulerAngles = new Vector3(Mathf.Repeat(e.x, 360f), Mathf.Repeat(e.y, 360f), Mathf.Repeat(e.z, 360f));
			}
			else rotation = Quaternion.Euler(euler) * rotation;
		}
		public void Rotate(Vector3 axis, float angle) { localRotation = m_localRotation * Quaternion.AngleAxis(angle, axis); }
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2(100, 100);
		/// <summary>
		/// This is built from pivot and sizeDelta alone. It matches Unity only while the anchors
		/// coincide, because Unity's rect also depends on the anchors.
		/// </summary>
		public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
	}
}
