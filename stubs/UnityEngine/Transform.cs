// Stand-in for the Unity engine: Transform and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get => parentTransform; set => SetParent(value, true); }

		/// <summary>
		/// Only position and rotation are kept when worldPositionStays is true; Unity keeps the
		/// world scale as well.
		/// </summary>
		public void SetParent(Transform value, bool worldPositionStays = true)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
			if (worldPositionStays) { position = p; rotation = r; }
		}

		internal Transform Root() => parentTransform == null ? this : parentTransform.Root();

		public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
			set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		// Walks the live children by index, so destroying the current child now skips the next one.
		public IEnumerator GetEnumerator() { for (int i = 0; i < childCount; i++) yield return GetChild(i); }
	}

	public class RectTransform : Transform
	{
		public enum Axis { Horizontal, Vertical }
		public Vector2 sizeDelta = new Vector2(100, 100);
		/// <summary>
		/// Writes the size straight into sizeDelta, which matches Unity only when the anchors meet.
		/// </summary>
		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size;
		}
	}
}
