// Stand-in for the Unity engine's 2D physics, which can't be had here, kept plain: each collider
// is a box in world space around its object's position, rays meet those boxes, and colliders that
// begin to overlap send OnTriggerEnter2D.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider2D : Component
	{
		public bool enabled { get; set; } = true;

		/// <summary>
		/// The box around the collider in world space: min x, min y, max x, max y.
		/// </summary>
		internal abstract float[] Box ();

		/// <summary>
		/// The box around some points given from the object's position.
		/// </summary>
		internal float[] Around (Vector2[] points) {
			float[] box = { float.MaxValue, float.MaxValue, float.MinValue, float.MinValue };
			foreach (Vector2 point in points) {
				box [0] = Math.Min (box [0], point.x);
				box [1] = Math.Min (box [1], point.y);
				box [2] = Math.Max (box [2], point.x);
				box [3] = Math.Max (box [3], point.y);
			}
			Vector3 position = transform.position;
			return new[] { box [0] + position.x, box [1] + position.y, box [2] + position.x, box [3] + position.y };
		}
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2 (1f, 1f);
		public Vector2 offset { get; set; }

		internal override float[] Box () {
			return Around (new[] {
				new Vector2 (offset.x - size.x / 2, offset.y - size.y / 2),
				new Vector2 (offset.x + size.x / 2, offset.y + size.y / 2)
			});
		}
	}

	public sealed class PolygonCollider2D : Collider2D
	{
		public Vector2[] points { get; set; } = new Vector2[0];

		internal override float[] Box () {
			return Around (points);
		}
	}

	public sealed class EdgeCollider2D : Collider2D
	{
		public Vector2[] points { get; set; } = new Vector2[0];

		internal override float[] Box () {
			return Around (points);
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }

		public Transform transform {
			get { return collider?.transform; }
		}
	}

	public static class Physics2D
	{
		internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		/// <summary>
		/// The first enabled collider of an active object that the ray meets within distance; a
		/// zero direction tests the point alone.
		/// </summary>
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity) {
			float length = (float)Math.Sqrt (direction.x * direction.x + direction.y * direction.y);
			float[] o = { origin.x, origin.y }, d = { length > 0 ? direction.x / length : 0, length > 0 ? direction.y / length : 0 };
			RaycastHit2D hit = new RaycastHit2D ();
			float nearest = float.PositiveInfinity;
			foreach (Collider2D collider in Enabled ()) {
				float[] box = collider.Box ();
				// The part of the ray inside the box on both axes, from enter to leave.
				float enter = 0f, leave = length > 0 ? distance : 0f;
				for (int axis = 0; axis < 2; axis++) {
					if (d [axis] == 0) {
						if (o [axis] < box [axis] || o [axis] > box [axis + 2]) {
							leave = -1f;
						}
						continue;
					}
					float t1 = (box [axis] - o [axis]) / d [axis], t2 = (box [axis + 2] - o [axis]) / d [axis];
					enter = Math.Max (enter, Math.Min (t1, t2));
					leave = Math.Min (leave, Math.Max (t1, t2));
				}
				if (enter <= leave && enter < nearest) {
					nearest = enter;
					hit.collider = collider;
				}
			}
			return hit;
		}

		/// <summary>
		/// Sends OnTriggerEnter2D to both objects of each pair of colliders that began to overlap
		/// since the last frame.
		/// </summary>
		internal static void Step () {
			List<Collider2D> colliders = Enabled ();
			float[][] boxes = colliders.ConvertAll (c => c.Box ()).ToArray ();
			List<(Collider2D, Collider2D)> overlapping = new List<(Collider2D, Collider2D)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					float[] a = boxes [i], b = boxes [j];
					if (colliders [i].gameObject != colliders [j].gameObject
						&& a [0] <= b [2] && b [0] <= a [2] && a [1] <= b [3] && b [1] <= a [3]) {
						overlapping.Add ((colliders [i], colliders [j]));
					}
				}
			}
			foreach ((Collider2D a, Collider2D b) in overlapping) {
				if (!touching.Contains ((a, b))) {
					Trigger (a.gameObject, b);
					Trigger (b.gameObject, a);
				}
			}
			touching.Clear ();
			touching.UnionWith (overlapping);
		}

		private static void Trigger (GameObject go, Collider2D other) {
			foreach (Component component in go.components.ToArray ()) {
				if (component is MonoBehaviour behaviour && behaviour.awoken) {
					Host.Call (behaviour, "OnTriggerEnter2D", other);
				}
			}
		}

		private static List<Collider2D> Enabled () {
			List<Collider2D> colliders = new List<Collider2D> ();
			foreach (GameObject go in Host.objects) {
				if (go.activeInHierarchy) {
					foreach (Component component in go.components) {
						if (component is Collider2D collider && collider.enabled) {
							colliders.Add (collider);
						}
					}
				}
			}
			return colliders;
		}
	}
}
