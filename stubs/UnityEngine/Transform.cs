// Stand-in for UnityEngine's Transform, in plain maths: children follow their parent's position, rotations stay Euler angles.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public enum Space { World }

	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		internal List<Transform> children = new List<Transform>();
		Transform up;
		Vector3 angles;

		public Vector3 position {
			// parent position plus local position, ignoring the parent's rotation, which Unity
			// applies.
			get { return up == null ? localPosition : up.position + localPosition; }
			set { localPosition = up == null ? value : value - up.position; }
		}

		public Vector3 eulerAngles {
			// these are the object's own angles, not combined with the parent's as Unity's world
			// eulerAngles are.
			get { return angles; }
			set { angles = new Vector3(Mathf.turn(value.x), Mathf.turn(value.y), Mathf.turn(value.z)); }
		}

		public Quaternion rotation {
			get { return Quaternion.Euler(angles.x, angles.y, angles.z); }
			set { eulerAngles = value.eulerAngles; }
		}

		// a new parent keeps the world position, as in Unity
		public Transform parent {
			get { return up; }
			set {
				Vector3 world = position;
				if (up != null) up.children.Remove(this);
				up = value;
				if (up != null) up.children.Add(this);
				position = world;
			}
		}

		public Transform root {
			get { return up == null ? this : up.root; }
		}

		public Vector3 forward {
			get {
				double x = angles.x * Math.PI / 180, y = angles.y * Math.PI / 180;
				return new Vector3((float)(Math.Sin(y) * Math.Cos(x)), (float)-Math.Sin(x), (float)(Math.Cos(y) * Math.Cos(x)));
			}
		}

		public void Rotate (float x, float y, float z) {
			eulerAngles = angles + new Vector3(x, y, z);
		}

		public void Rotate (Vector3 by) {
			Rotate(by.x, by.y, by.z);
		}

		public void Translate (Vector3 by, Space space) {
			position = position + by;
		}

		public void LookAt (Vector3 target) {
			Vector3 d = target - position;
			double flat = Math.Sqrt(d.x * d.x + d.z * d.z);
			eulerAngles = new Vector3((float)(-Math.Atan2(d.y, flat) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}

		public void LookAt (Transform target) {
			LookAt(target.position);
		}

		public IEnumerator GetEnumerator () {
			return children.ToArray().GetEnumerator();
		}
	}
}
