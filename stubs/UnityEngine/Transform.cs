// Stand-in for UnityEngine.Transform: a parent chain of position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		// Setting it keeps the world position and rotation.
		public Transform parent
		{
			get { return parentTransform; }
			// Only world position and rotation are kept here; localScale stays as it was, whereas
			// Unity's parent setter also adjusts localScale to keep the world scale.
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		internal Vector3 lossyScale
		{
			get { return parentTransform ? Vector3.Scale(parentTransform.lossyScale, localScale) : localScale; }
		}

		public Vector3 position
		{
			get
			{
				if (!parentTransform) return localPosition;
				return parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
			}
			set
			{
				if (!parentTransform) { localPosition = value; return; }
				Vector3 s = parentTransform.lossyScale;
				Vector3 p = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
				localPosition = new Vector3(s.x != 0 ? p.x / s.x : 0, s.y != 0 ? p.y / s.y : 0, s.z != 0 ? p.z / s.z : 0);
			}
		}

		public Quaternion rotation
		{
			get { return parentTransform ? parentTransform.rotation * localRotation : localRotation; }
			set { localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		// A child by name or by a path of names with '/'.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
				if (!next) return null;
				t = next;
			}
			return t;
		}

		public void LookAt(Transform target)
		{
			Vector3 forward = target.position - position;
			if (forward.magnitude > 1e-5f) rotation = Quaternion.LookRotation(forward, Vector3.up);
		}

		// Turns by the Euler angles in its own space.
		public void Rotate(Vector3 eulers)
		{
			localRotation = localRotation * Quaternion.Euler(eulers);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}
	}
}
