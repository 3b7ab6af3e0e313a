// Stand-in for the Unity engine's 2D physics: plain bodies, box colliders, triggers and push-out.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum ForceMode2D { Force, Impulse }

	public class PhysicsMaterial2D : Object {
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		/// <summary>Moved only by its scripts; it pushes as a collider without a body would.</summary>
		public bool isKinematic;

		public Vector2 position {
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) {
			velocity = velocity + (mode == ForceMode2D.Force ? force * 0.02f : force);
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
		public PhysicsMaterial2D sharedMaterial;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		public override Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), 0));
			}
		}
	}

	public class Collision2D {
		public Collider2D collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class LayerMask {
		static Dictionary<string, int> layers = new Dictionary<string, int>();
		public static int NameToLayer(string name) {
			if(name == "Default") return 0;
			if(!layers.ContainsKey(name)) layers[name] = layers.Count + 8;
			return layers[name];
		}
	}

	public static class Physics2D {
		static HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		public static void IgnoreLayerCollision(int layer1, int layer2) {
			ignored.Add(Layers(layer1, layer2));
		}

		static (int, int) Layers(int a, int b) { return (Math.Min(a, b), Math.Max(a, b)); }

		internal static void Clear() { ignored.Clear(); touching.Clear(); }

		static Rigidbody2D Body(Collider2D c) {
			for(Transform t = c.transform; t != null; t = t.parent) {
				Rigidbody2D body = t.gameObject.rigidbody2D;
				if(body != null) return body;
			}
			return null;
		}

		internal static void Step() {
			List<Collider2D> colliders = new List<Collider2D>();
			List<Rigidbody2D> bodies = new List<Rigidbody2D>();
			foreach(GameObject go in Engine.all.ToArray()) {
				if(!go.activeInHierarchy) continue;
				Rigidbody2D body = go.rigidbody2D;
				if(body != null && !body.isKinematic) {
					body.velocity = body.velocity + new Vector2(0, -9.81f) * (body.gravityScale * 0.02f);
					body.position = body.position + body.velocity * 0.02f;
				}
				foreach(Component c in go.components) {
					if(c is Collider2D col && col.enabled) {
						colliders.Add(col);
						bodies.Add(Body(col));
					}
				}
			}
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			List<(string, Collider2D, Collider2D)> messages = new List<(string, Collider2D, Collider2D)>();
			for(int pass = 0; pass < 2; ++pass) {
				for(int i = 0; i < colliders.Count; ++i) {
					for(int j = i + 1; j < colliders.Count; ++j) {
						Collider2D a = colliders[i], b = colliders[j];
						bool solid = !a.isTrigger && !b.isTrigger;
						if(solid != (pass == 0)) continue;
						if(ignored.Contains(Layers(a.gameObject.layer, b.gameObject.layer))) continue;
						Rigidbody2D ba = bodies[i], bb = bodies[j];
						if((ba == null && bb == null) || ba == bb) continue;
						Bounds x = a.bounds, y = b.bounds;
						float ox = Math.Min(x.max.x, y.max.x) - Math.Max(x.min.x, y.min.x);
						float oy = Math.Min(x.max.y, y.max.y) - Math.Max(x.min.y, y.min.y);
						if(ox <= 0 || oy <= 0) continue;
						(Collider2D, Collider2D) key = (a, b);
						now.Add(key);
						bool first = !touching.Contains(key);
						if(solid) {
							bool pushA = ba != null && !ba.isKinematic, pushB = bb != null && !bb.isKinematic;
							if(pushA == pushB) continue;
							Rigidbody2D body = pushA ? ba : bb;
							Bounds mine = pushA ? x : y, other = pushA ? y : x;
							if(ox < oy) {
								body.position = body.position + new Vector2(mine.center.x < other.center.x ? -ox : ox, 0);
								body.velocity = new Vector2(0, body.velocity.y);
							} else {
								body.position = body.position + new Vector2(0, mine.center.y < other.center.y ? -oy : oy);
								body.velocity = new Vector2(body.velocity.x, 0);
							}
							if(first) messages.Add(("OnCollisionEnter2D", a, b));
						} else {
							if(first) messages.Add(("OnTriggerEnter2D", a, b));
							messages.Add(("OnTriggerStay2D", a, b));
						}
					}
				}
			}
			foreach((Collider2D a, Collider2D b) in touching) {
				if(!now.Contains((a, b)) && (a.isTrigger || b.isTrigger)) messages.Add(("OnTriggerExit2D", a, b));
			}
			touching = now;
			foreach((string message, Collider2D a, Collider2D b) in messages) {
				Deliver(message, a, b);
				Deliver(message, b, a);
			}
		}

		static void Deliver(string message, Collider2D to, Collider2D other) {
			if(to.destroyed || other.destroyed || Engine.Pending(to) || Engine.Pending(other)) return;
			if(!to.gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy) return;
			object argument = other;
			if(message == "OnCollisionEnter2D") argument = new Collision2D { collider = other };
			Engine.SendToObject(to.gameObject, message, argument);
			Rigidbody2D body = Body(to);
			if(body != null && body.gameObject != to.gameObject) Engine.SendToObject(body.gameObject, message, argument);
		}
	}
}
