using System;
using System.Collections.Generic;

namespace CaldaRen.Collections.Generic
{
    /// <summary>
    /// Orders values under "this one before that one" constraints.
    /// </summary>
    public static class PartiallyOrderedSet<T>
    {
        /// <summary>
        /// Before must come ahead of After.
        /// </summary>
        public class Constraint
        {
            public readonly T Before;
            public readonly T After;

            public Constraint(T before, T after)
            {
                Before = before;
                After = after;
            }
        }

        /// <summary>
        /// Reorders list in place so that every constraint holds, moving as little as it can: each
        /// place takes the earliest value, in the list's order, whose predecessors are all placed.
        /// Values caught in a cycle of constraints keep their order after the others.
        /// </summary>
        public static void MinimumReorder(IList<T> list, IEnumerable<Constraint> constraints)
        {
            List<T> pending = new List<T>(list);
            Dictionary<T, int> waitingOn = new Dictionary<T, int>();
            Dictionary<T, List<T>> followers = new Dictionary<T, List<T>>();
            foreach (T value in pending)
            {
                waitingOn[value] = 0;
            }
            foreach (Constraint c in constraints)
            {
                if (!waitingOn.ContainsKey(c.Before) || !waitingOn.ContainsKey(c.After))
                    continue;
                List<T> after;
                if (!followers.TryGetValue(c.Before, out after))
                {
                    after = new List<T>();
                    followers.Add(c.Before, after);
                }
                after.Add(c.After);
                waitingOn[c.After]++;
            }
            List<T> ordered = new List<T>(pending.Count);
            while (pending.Count > 0)
            {
                int index = pending.FindIndex(v => waitingOn[v] == 0);
                if (index < 0)
                {
                    ordered.AddRange(pending);
                    break;
                }
                T next = pending[index];
                pending.RemoveAt(index);
                ordered.Add(next);
                List<T> after;
                if (followers.TryGetValue(next, out after))
                {
                    foreach (T f in after)
                        waitingOn[f]--;
                }
            }
            for (int i = 0; i < ordered.Count; i++)
            {
                list[i] = ordered[i];
            }
        }
    }
}
