/*
 * A matcher tests an entity by component indices: all of one list, at least one of a second and
 * none of a third. Its indices are kept sorted and without repeats, and equality compares the
 * three lists, so equal matchers share one group in a pool. A TriggerOnEvent pairs a matcher with
 * the group event a reactive system listens for; OnEntityAdded(), OnEntityRemoved() and
 * OnEntityAddedOrRemoved() make one from a matcher.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Entitas
{
    /// <summary>
    /// Each call to AllOf starts a new Matcher, but the chained interface AnyOf and both NoneOf
    /// overloads change and return that same instance, and each of them empties the cached indices
    /// union so it is rebuilt on next read. A list left null adds no condition to Matches and
    /// hashes differently from an empty list. Because Distinct sorts every list, the order in which
    /// indices are passed never affects Equals or GetHashCode, and componentNames plays no part in
    /// either.
    /// </summary>
    public class Matcher : IAllOfMatcher, INoneOfMatcher
    {
        private int[] _allOfIndices;
        private int[] _anyOfIndices;
        private int[] _noneOfIndices;
        private int[] _indices;

        // Names shown by ToString instead of bare indices; set by the generated matcher classes.
        public string[] componentNames { get; set; }

        private Matcher()
        {
        }

        public int[] indices
        {
            // Union of the three lists, sorted and without repeats, built on first read; for
            // example AllOf(3, 1).NoneOf(1, 5) gives [1, 3, 5].
            get { return _indices ?? (_indices = Distinct(Concat(_allOfIndices, _anyOfIndices, _noneOfIndices))); }
        }

        public static IAllOfMatcher AllOf(params int[] indices)
        {
            // Duplicates are dropped and the rest sorted, so AllOf(4, 2, 4) stores [2, 4].
            return new Matcher { _allOfIndices = Distinct(indices) };
        }

        // Each matcher given stands for its component index or indices.
        public static IAllOfMatcher AllOf(params IMatcher[] matchers)
        {
            // The given matchers' indices are flattened into one array, and the names come from
            // the first of them that has any.
            var matcher = (Matcher)AllOf(IndicesOf(matchers));
            matcher.componentNames = NamesOf(matchers);
            return matcher;
        }

        public static IAnyOfMatcher AnyOf(params IMatcher[] matchers)
        {
            return new Matcher { _anyOfIndices = Distinct(IndicesOf(matchers)), componentNames = NamesOf(matchers) };
        }

        IAnyOfMatcher IAllOfMatcher.AnyOf(params IMatcher[] matchers)
        {
            // Names already set by AllOf are kept; those of the arguments are used only when there
            // are none.
            componentNames = componentNames ?? NamesOf(matchers);
            _anyOfIndices = Distinct(IndicesOf(matchers));
            // Drops the cached union so the indices property includes the new list.
            _indices = null;
            return this;
        }

        public INoneOfMatcher NoneOf(params int[] indices)
        {
            _noneOfIndices = Distinct(indices);
            _indices = null;
            return this;
        }

        public INoneOfMatcher NoneOf(params IMatcher[] matchers)
        {
            componentNames = componentNames ?? NamesOf(matchers);
            return NoneOf(IndicesOf(matchers));
        }

        public bool Matches(Entity entity)
        {
            return (_allOfIndices == null || entity.HasComponents(_allOfIndices))
                && (_anyOfIndices == null || entity.HasAnyComponent(_anyOfIndices))
                && (_noneOfIndices == null || !entity.HasAnyComponent(_noneOfIndices));
        }

        public override bool Equals(object obj)
        {
            var other = obj as Matcher;
            // The same instance is equal at once; otherwise all three sorted lists must agree, so
            // AllOf(2, 1) equals AllOf(1, 2).
            return other == this || other != null
                && SameIndices(_allOfIndices, other._allOfIndices)
                && SameIndices(_anyOfIndices, other._anyOfIndices)
                && SameIndices(_noneOfIndices, other._noneOfIndices);
        }

        public override int GetHashCode()
        {
            return Hash(Hash(Hash(17, _allOfIndices), _anyOfIndices), _noneOfIndices);
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            Append(builder, "AllOf", _allOfIndices);
            Append(builder, "AnyOf", _anyOfIndices);
            Append(builder, "NoneOf", _noneOfIndices);
            return builder.ToString();
        }

        private void Append(StringBuilder builder, string name, int[] list)
        {
            if (list == null)
            {
                return;
            }
            // Parts after the first are joined with a dot, giving text such as
            // AllOf(Position).NoneOf(3).
            if (builder.Length > 0)
            {
                builder.Append(".");
            }
            // An index falls back to its number when no names are set or the name table is too
            // short for it.
            var names = list.Select(i => componentNames != null && i < componentNames.Length ? componentNames[i] : i.ToString());
            builder.Append(name).Append("(").Append(string.Join(", ", names)).Append(")");
        }

        private static int Hash(int hash, int[] list)
        {
            // Mixing in the length, or -1 for a null list, keeps null apart from empty: from 17,
            // null gives 526 and an empty list 527.
            hash = hash * 31 + (list == null ? -1 : list.Length);
            if (list != null)
            {
                foreach (var index in list)
                {
                    hash = hash * 31 + index;
                }
            }
            return hash;
        }

        private static bool SameIndices(int[] a, int[] b)
        {
            // Two null lists are equal, but a null list never equals an empty one.
            return a == null ? b == null : b != null && a.SequenceEqual(b);
        }

        private static int[] Distinct(IEnumerable<int> indices)
        {
            return indices.Distinct().OrderBy(i => i).ToArray();
        }

        private static IEnumerable<int> Concat(params int[][] lists)
        {
            return lists.Where(list => list != null).SelectMany(list => list);
        }

        private static int[] IndicesOf(IMatcher[] matchers)
        {
            return matchers.SelectMany(m => m.indices).ToArray();
        }

        private static string[] NamesOf(IMatcher[] matchers)
        {
            // Returns null when none of the matchers is a Matcher that carries names.
            return matchers.OfType<Matcher>().Select(m => m.componentNames).FirstOrDefault(names => names != null);
        }
    }

    public struct TriggerOnEvent
    {
        public readonly IMatcher trigger;
        public readonly GroupEventType eventType;

        public TriggerOnEvent(IMatcher trigger, GroupEventType eventType)
        {
            this.trigger = trigger;
            this.eventType = eventType;
        }
    }

    public static class MatcherExtension
    {
        public static TriggerOnEvent OnEntityAdded(this IMatcher matcher)
        {
            return new TriggerOnEvent(matcher, GroupEventType.OnEntityAdded);
        }

        public static TriggerOnEvent OnEntityRemoved(this IMatcher matcher)
        {
            return new TriggerOnEvent(matcher, GroupEventType.OnEntityRemoved);
        }

        public static TriggerOnEvent OnEntityAddedOrRemoved(this IMatcher matcher)
        {
            return new TriggerOnEvent(matcher, GroupEventType.OnEntityAddedOrRemoved);
        }
    }
}
