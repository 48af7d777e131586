// Stand-in for Unity's physics step: bodies and agents move, then trigger and collision messages go out, once a frame, for pairs with a body on one side.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.AI;

namespace UnityEngine.StandIn
{
    internal static class Simulation
    {
        /// <summary>How far a bottom may sit above or below a top and still stand on it (Unity's default skin width).</summary>
        internal const float Skin = 0.08f;
        /// <summary>How close two solid colliders count as touching.</summary>
        const float Touch = 1e-3f;

        static List<(Collider a, Collider b)> triggers = new List<(Collider, Collider)>();
        static HashSet<(int, int)> solids = new HashSet<(int, int)>();

        static Simulation()
        {
            Engine.Resetting += () => { triggers.Clear(); solids.Clear(); };
        }

        /// <summary>Every collider taking part, in the order the objects were made.</summary>
        internal static List<Collider> Colliders()
            => Engine.Objects.ToList().Where(o => o && o.activeInHierarchy)
                .SelectMany(o => o.GetComponents<Collider>()).Where(c => c.Live).ToList();

        static IEnumerable<T> OnActive<T>() where T : Component
            => Engine.Objects.ToList().Where(o => o && o.activeInHierarchy).SelectMany(o => o.GetComponents<T>());

        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (var rb in OnActive<Rigidbody>().ToList()) if (rb) rb.Step(dt);
            foreach (var agent in OnActive<NavMeshAgent>().ToList()) if (agent) agent.Step(dt);
            Contacts();
        }

        /// <summary>
        /// Stands the collider on the highest solid top (not its own hierarchy) under it in x/z, when its
        /// bottom is within the skin of that top or passed it since bottomBefore; true if it stands.
        /// </summary>
        internal static bool Land(Collider self, float bottomBefore)
        {
            var b = self.bounds;
            float bottom = b.min.y, best = float.NegativeInfinity;
            foreach (var o in Colliders())
            {
                if (o.isTrigger) continue;
                var ob = o.bounds;
                if (b.min.x >= ob.max.x || b.max.x <= ob.min.x || b.min.z >= ob.max.z || b.max.z <= ob.min.z) continue;
                if (SameBody(self, o)) continue;
                float top = ob.max.y;
                bool near = Mathf.Abs(bottom - top) <= Skin;
                bool passed = bottomBefore >= top - Skin && bottom <= top;
                if ((near || passed) && top > best) best = top;
            }
            if (float.IsNegativeInfinity(best)) return false;
            self.transform.position += new Vector3(0f, best - bottom, 0f);
            return true;
        }

        /// <summary>One is the other's object, ancestor or descendant, or both belong to one body.</summary>
        static bool SameBody(Collider a, Collider b)
        {
            if (Lineage(a, b)) return true;
            var body = Body(a);
            return body != null && body == Body(b);
        }

        static bool Lineage(Collider a, Collider b)
        {
            Transform ta = a.transform, tb = b.transform;
            for (var t = ta; t != null; t = t.parent) if (t == tb) return true;
            for (var t = tb; t != null; t = t.parent) if (t == ta) return true;
            return false;
        }

        /// <summary>The nearest object, the collider's own or a parent, holding a Rigidbody or CharacterController.</summary>
        static GameObject Body(Collider c)
        {
            for (var t = c.transform; t != null; t = t.parent)
                foreach (var x in t.gameObject.components)
                    if (!x.destroyed && (x is Rigidbody || x is CharacterController)) return t.gameObject;
            return null;
        }

        static (int, int) Key(Collider a, Collider b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? (x, y) : (y, x);
        }

        static bool Overlap(Bounds a, Bounds b, float margin)
        {
            Vector3 lo = a.min, hi = a.max, blo = b.min, bhi = b.max;
            return lo.x < bhi.x + margin && hi.x > blo.x - margin && lo.y < bhi.y + margin && hi.y > blo.y - margin
                && lo.z < bhi.z + margin && hi.z > blo.z - margin;
        }

        /// <summary>Pairs whose boxes touch, found by a sweep along the axis they spread most on, in creation order.</summary>
        static List<(int, int)> Candidates(List<Bounds> bounds)
        {
            int n = bounds.Count;
            var lo = bounds.Select(b => b.min).ToArray();
            var hi = bounds.Select(b => b.max).ToArray();
            float Spread(Func<Vector3, float> axis) => n == 0 ? 0f : lo.Max(axis) - lo.Min(axis);
            Func<Vector3, float> on = v => v.x;
            if (Spread(v => v.z) > Spread(on)) on = v => v.z;
            if (Spread(v => v.y) > Spread(on)) on = v => v.y;
            var start = lo.Select(on).ToArray();
            var end = hi.Select(on).ToArray();
            var order = Enumerable.Range(0, n).OrderBy(i => start[i]).ThenBy(i => i).ToArray();
            var pairs = new List<(int, int)>();
            for (int k = 0; k < n; k++)
            {
                int i = order[k];
                for (int m = k + 1; m < n; m++)
                {
                    int j = order[m];
                    if (start[j] > end[i] + Touch) break;
                    if (lo[i].x < hi[j].x + Touch && hi[i].x > lo[j].x - Touch && lo[i].y < hi[j].y + Touch
                        && hi[i].y > lo[j].y - Touch && lo[i].z < hi[j].z + Touch && hi[i].z > lo[j].z - Touch)
                        pairs.Add(i < j ? (i, j) : (j, i));
                }
            }
            pairs.Sort();
            return pairs;
        }

        static void Contacts()
        {
            var all = Colliders();
            var bounds = all.Select(c => c.bounds).ToList();
            var nowTriggers = new List<(Collider a, Collider b)>();
            var nowSolids = new List<(Collider a, Collider b)>();
            var bodies = new GameObject[all.Count];
            var known = new bool[all.Count];
            GameObject BodyOf(int i)
            {
                if (!known[i]) { known[i] = true; bodies[i] = Body(all[i]); }
                return bodies[i];
            }
            foreach (var (i, j) in Candidates(bounds))
            {
                Collider a = all[i], b = all[j];
                if (Lineage(a, b)) continue;
                GameObject ba = BodyOf(i), bb = BodyOf(j);
                if (ba != null && ba == bb) continue;
                if (ba == null && bb == null) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    if (Overlap(bounds[i], bounds[j], 0f)) nowTriggers.Add((a, b));
                }
                else nowSolids.Add((a, b));
            }

            var nowKeys = new HashSet<(int, int)>(nowTriggers.Select(p => Key(p.a, p.b)));
            var wasKeys = new HashSet<(int, int)>(triggers.Select(p => Key(p.a, p.b)));
            var before = triggers;
            triggers = nowTriggers;
            foreach (var (a, b) in before)
                if (!nowKeys.Contains(Key(a, b)) && a.Live && b.Live) Both(a, b, "OnTriggerExit", x => x);
            foreach (var (a, b) in nowTriggers)
                Both(a, b, wasKeys.Contains(Key(a, b)) ? "OnTriggerStay" : "OnTriggerEnter", x => x);

            var wasSolids = solids;
            solids = new HashSet<(int, int)>(nowSolids.Select(p => Key(p.a, p.b)));
            foreach (var (a, b) in nowSolids)
                if (!wasSolids.Contains(Key(a, b))) Both(a, b, "OnCollisionEnter", x => new Collision(x));
        }

        /// <summary>Sends the message to each side about the other.</summary>
        static void Both(Collider a, Collider b, string message, Func<Collider, object> arg)
        {
            Send(a, message, arg(b));
            Send(b, message, arg(a));
        }

        /// <summary>
        /// To every MonoBehaviour on the collider's object and on the body's object above it, disabled ones
        /// too, as Unity does; a handler may leave out the parameter.
        /// </summary>
        static void Send(Collider c, string message, object arg)
        {
            if (!c || !c.gameObject.activeInHierarchy) return;
            var targets = new List<GameObject> { c.gameObject };
            var body = Body(c);
            if (body != null && body != c.gameObject) targets.Add(body);
            foreach (var go in targets)
                foreach (var mb in go.GetComponents<MonoBehaviour>())
                {
                    if (!mb.Live) continue;
                    if (Messages.Find(mb.GetType(), message, 1) != null) Messages.Send(mb, message, arg);
                    else Messages.Send(mb, message);
                }
        }
    }
}
