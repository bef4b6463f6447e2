// Stand-in for Unity 4's UnityEngine: plain physics (rigid bodies, sphere and box colliders, swept hits, triggers).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public bool isKinematic, useGravity = true;
	}

	public class Collider : Component {
		public bool isTrigger, enabled = true;
		static int count;
		[NonSerialized] internal readonly int id = ++count;
		public Rigidbody attachedRigidbody {
			get {
				for (var t = transform; !(t is null); t = t.p) {
					var r = t.GetComponent<Rigidbody>();
					if (!(r is null)) return r;
				}
				return null;
			}
		}
		// world centre and bounding radius
		internal virtual Vector3 C => default;
		internal virtual float R => 0;
		// a sphere of radius r swept from a to b: -1 starts inside, t in 0..1 first touch, 2 no touch
		internal virtual float Hit(Vector3 a, Vector3 b, float r) => 2;
		internal virtual Vector3 Near(Vector3 p) => C;
		internal static float S(Vector3 v) => MathF.Max(MathF.Abs(v.x), MathF.Max(MathF.Abs(v.y), MathF.Abs(v.z)));
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
		public Vector3 center;
		internal override Vector3 C => transform.Point(center);
		internal override float R => radius * S(transform.lossy);
		internal override float Hit(Vector3 a, Vector3 b, float r) {
			Vector3 d = b - a, m = a - C;
			float rr = R + r, c = Vector3.Dot(m, m) - rr * rr, A = Vector3.Dot(d, d), B = Vector3.Dot(m, d), disc = B * B - A * c;
			if (c <= 0) return -1;
			if (A == 0 || B >= 0 || disc < 0) return 2;
			float t = (-B - MathF.Sqrt(disc)) / A;
			return t <= 1 ? t : 2;
		}
		internal override Vector3 Near(Vector3 p) => C + (p - C).normalized * R;
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one, center;
		Vector3 H => Vector3.Scale(size, transform.lossy) * 0.5f;
		internal override Vector3 C => transform.Point(center);
		internal override float R => new Vector3(Math.Abs(H.x), Math.Abs(H.y), Math.Abs(H.z)).magnitude;
		float[] Local(Vector3 p) {
			var v = Quaternion.Inverse(transform.rotation) * (p - C);
			return new[] { v.x, v.y, v.z };
		}
		internal override float Hit(Vector3 a, Vector3 b, float r) {
			float[] s = Local(a), e = Local(b), h = { Math.Abs(H.x) + r, Math.Abs(H.y) + r, Math.Abs(H.z) + r };
			float t0 = 0, t1 = 1;
			bool inside = true;
			for (int i = 0; i < 3; i++) {
				float d = e[i] - s[i];
				if (Math.Abs(s[i]) > h[i]) inside = false;
				if (d == 0) {
					if (Math.Abs(s[i]) > h[i]) return 2;
					continue;
				}
				float u = (-h[i] - s[i]) / d, v = (h[i] - s[i]) / d;
				t0 = Math.Max(t0, Math.Min(u, v));
				t1 = Math.Min(t1, Math.Max(u, v));
				if (t0 > t1) return 2;
			}
			return inside ? -1 : t0;
		}
		internal override Vector3 Near(Vector3 p) {
			float[] l = Local(p);
			var h = H;
			var v = new Vector3(Math.Clamp(l[0], -Math.Abs(h.x), Math.Abs(h.x)), Math.Clamp(l[1], -Math.Abs(h.y), Math.Abs(h.y)), Math.Clamp(l[2], -Math.Abs(h.z), Math.Abs(h.z)));
			return C + transform.rotation * v;
		}
	}

	public class Collision {
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public struct ContactPoint {
		public Vector3 point;
		public Collider thisCollider, otherCollider;
	}

	/// <summary>
	/// Physics here is an internal static class with no Raycast or settable gravity, unlike Unity's
	/// public Physics class, and gravity is fixed at 9.81 downward.
	/// </summary>
	static class Physics {
		static HashSet<(Collider, Collider)> touch = new HashSet<(Collider, Collider)>(), trig = new HashSet<(Collider, Collider)>();
		static Dictionary<Collider, Rigidbody> rbs = new Dictionary<Collider, Rigidbody>();
		internal static void Clear() {
			touch.Clear();
			trig.Clear();
		}
		static Rigidbody Rb(Collider c) => rbs.TryGetValue(c, out var r) ? r : rbs[c] = c.attachedRigidbody;
		static bool On(Collider c) => c.enabled && !c.dead && c.gameObject.activeInHierarchy;
		static (Collider, Collider) Key(Collider a, Collider b) => a.id < b.id ? (a, b) : (b, a);

		// to the collider's object and to its Rigidbody's object if that is another
		static void Tell(Collider c, string m, object arg) {
			c.gameObject.SendMessage(m, arg);
			var r = Rb(c);
			if (!(r is null) && r.gameObject != c.gameObject) r.gameObject.SendMessage(m, arg);
		}

		static void Collide(Collider me, Collider other, Vector3 p) {
			var r = Rb(other);
			Tell(me, "OnCollisionEnter", new Collision {
				gameObject = r is null ? other.gameObject : r.gameObject,
				contacts = new[] { new ContactPoint { point = p, thisCollider = me, otherCollider = other } }
			});
		}

		internal static void Step(float dt) {
			rbs.Clear();
			var live = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).ToList();
			var cols = live.OfType<Collider>().Where(c => c.enabled).ToList();
			var moved = new Dictionary<Rigidbody, Vector3>();
			var hits = new HashSet<(Collider, Collider)>();
			foreach (var rb in live.OfType<Rigidbody>()) {
				if (rb.isKinematic || rb.dead || !rb.gameObject.activeInHierarchy) continue;
				if (rb.useGravity) rb.velocity.y -= 9.81f * dt;
				var t = rb.transform;
				Vector3 a = t.position, d = rb.velocity * dt;
				float best = 2;
				Collider bc = null, bo = null;
				foreach (var c in cols)
					if (!c.isTrigger && Rb(c) == rb) {
						Vector3 cc = c.C;
						float r = c.R;
						foreach (var o in cols)
							if (!o.isTrigger && Rb(o) != rb) {
								float h = o.Hit(cc, cc + d, r);
								if (h >= 0 && h < best) {
									best = h;
									bc = c;
									bo = o;
								}
							}
					}
				if (bc is null) {
					t.position = a + d;
					if (rb.angularVelocity.sqrMagnitude > 0) t.rotation = Quaternion.Euler(rb.angularVelocity * dt) * t.rotation;
				} else {
					// stops at the contact
					t.position = a + d * Math.Max(0, best - 1e-3f / d.magnitude);
					// A blocked body stops dead, with zero velocity and spin, at the contact
					// point; Unity's solver would resolve the contact with bounce and friction
					// instead.
					rb.velocity = rb.angularVelocity = Vector3.zero;
					var p = bo.Near(bc.C);
					var k = Key(bc, bo);
					// OnCollisionEnter is the only collision message this stub sends, and only
					// once per pair until the pair stops touching; Unity also sends
					// OnCollisionStay and OnCollisionExit.
					if (hits.Add(k) && !touch.Contains(k)) {
						Collide(bc, bo, p);
						Collide(bo, bc, p);
					}
				}
				moved[rb] = t.position - a;
			}
			touch = hits;

			var now = new HashSet<(Collider, Collider)>();
			cols = cols.Where(On).ToList();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++) {
					Collider A = cols[i], B = cols[j];
					if (!A.isTrigger && !B.isTrigger) continue;
					Rigidbody ra = Rb(A), rb = Rb(B);
					if (ra is null && rb is null || ((object)ra ?? A.gameObject) == ((object)rb ?? B.gameObject)) continue;
					// the moving side is swept through the other
					bool bMoved = !(rb is null) && moved.ContainsKey(rb);
					Collider X = bMoved ? B : A, T = bMoved ? A : B;
					var xr = Rb(X);
					var mv = !(xr is null) && moved.TryGetValue(xr, out var m) ? m : Vector3.zero;
					Vector3 xc = X.C;
					if (T.Hit(xc - mv, xc, X.R) < 2) {
						var k = Key(A, B);
						now.Add(k);
						// Only enter and exit messages are sent; Unity also sends OnTriggerStay on
						// each physics step while the pair overlaps.
						if (!trig.Contains(k)) {
							Tell(A, "OnTriggerEnter", B);
							Tell(B, "OnTriggerEnter", A);
						}
					}
				}
			foreach (var k in trig)
				if (!now.Contains(k) && On(k.Item1) && On(k.Item2)) {
					Tell(k.Item1, "OnTriggerExit", k.Item2);
					Tell(k.Item2, "OnTriggerExit", k.Item1);
				}
			trig = now;
		}
	}
}
