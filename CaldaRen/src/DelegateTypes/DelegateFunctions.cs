/*
 * Generic sequence helpers driven by delegates: filtering, mapping, folding, generating,
 * de-duplicating, grouping, sorting grouped data, and pairing or splitting sequences. Filter, Map,
 * Generate, DistinctValues and Zip are iterators, so their work runs only when the result is
 * enumerated and runs again on each enumeration. Collapse, Contains, Categorize, Unzip and Split
 * walk their input at once. The mapping overload of Categorize builds pairs with Map and passes
 * them to the pair-based Categorize, and SortDictionary rebuilds its output through Zip.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CaldaRen.DelegateTypes
{
    public static class DelegateFunctions
    {
        /// <summary>
        /// Lazy, so the predicate runs once per element each time the result is enumerated, and
        /// only as far as the caller reads.
        /// </summary>
        public static IEnumerable<T> Filter<T>(this IEnumerable<T> inputList, Predicate<T> filterFunction)
        {
            foreach (T value in inputList)
            {
                if (filterFunction(value))
                    yield return value;
            }
        }

        public static IEnumerable<B> Map<A, B>(IEnumerable<A> inputList, OneToOne<A, B> mapFunction)
        {
            foreach (A value in inputList)
            {
                B mappedValue = mapFunction(value);
                yield return mappedValue;
            }
        }

        /// <summary>
        /// Left fold: with initialValue 0 and addition over [1, 2, 3] the accumulator goes 0, 1, 3,
        /// 6 and 6 is returned; an empty input returns initialValue unchanged.
        /// </summary>
        public static B Collapse<A, B>(IEnumerable<A> inputList, TwoToOne<B, A, B> collapsingFunction, B initialValue)
        {
            B accumulator = initialValue;

            foreach (A value in inputList)
            {
                accumulator = collapsingFunction(accumulator, value);
            }

            return accumulator;
        }

        /// <summary>
        /// Endless sequence, so the caller must stop it, for example with Take, or enumeration
        /// never ends.
        /// </summary>
        public static IEnumerable<T> Generate<T>(Generator<T> generationFunction)
        {
            while (true)
            {
                yield return generationFunction();
            }
        }

        /// <summary>
        /// Passes 0, 1, 2 and so on to the function, one index per yielded item.
        /// </summary>
        public static IEnumerable<T> Generate<T>(OneToOne<int, T> generationFunction)
        {
            int index = 0;

            while (true)
            {
                yield return generationFunction(index++);
            }
        }

        /// <summary>
        /// A quantity of zero or less yields nothing, because the loop condition fails at once.
        /// </summary>
        public static IEnumerable<T> Generate<T>(Generator<T> generationFunction, int quantity)
        {
            for (int index = 0; index < quantity; index++)
            {
                yield return generationFunction();
            }
        }

        public static IEnumerable<T> Generate<T>(OneToOne<int, T> generationFunction, int quantity)
        {
            for (int index = 0; index < quantity; index++)
            {
                yield return generationFunction(index);
            }
        }

        /// <summary>
        /// Stops at the first match, so later elements are not visited; an empty input gives false.
        /// </summary>
        public static bool Contains<T>(IEnumerable<T> inputList, Predicate<T> condition)
        {
            foreach (T value in inputList)
            {
                if (condition(value))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Keeps the first occurrence of each value in input order, so [b, a, b] yields b then a.
        /// The dictionary serves only as a set of values already seen.
        /// </summary>
        public static IEnumerable<T> DistinctValues<T>(IEnumerable<T> inputList)
        {
            Dictionary<T, T> uniqueValueDictionary = new Dictionary<T, T>();

            foreach (T value in inputList)
            {
                if (!uniqueValueDictionary.ContainsKey(value))
                {
                    uniqueValueDictionary.Add(value, value);
                    yield return value;
                }
            }
        }

        /// <summary>
        /// Each pair's Value is the category and its Key is the item. Items keep their input order
        /// within a category, so (x, 1), (y, 2), (z, 1) gives 1 → [x, z] and 2 → [y].
        /// </summary>
        public static IDictionary<TCategory, IList<TValue>> Categorize<TValue, TCategory>(IEnumerable<KeyValuePair<TValue, TCategory>> inputList)
        {
            Dictionary<TCategory, IList<TValue>> dictionary = new Dictionary<TCategory, IList<TValue>>();

            foreach (KeyValuePair<TValue, TCategory> pair in inputList)
            {
                // A null category is rejected here, since it cannot serve as a Dictionary key.
                if (pair.Value == null)
                {
                    throw new ArgumentException("Cannot categorize to 'null'.", "inputList");
                }

                if (!dictionary.ContainsKey(pair.Value))
                {
                    dictionary.Add(pair.Value, new List<TValue>());
                }

                dictionary[pair.Value].Add(pair.Key);
            }

            return dictionary;
        }

        /// <summary>
        /// Map is lazy, so mapFunction runs inside Categorize's loop, once per element.
        /// </summary>
        public static IDictionary<TCategory, IList<TValue>> Categorize<TValue, TCategory>(IEnumerable<TValue> inputList, OneToOne<TValue, TCategory> mapFunction)
        {
            return Categorize(Map(inputList, value => new KeyValuePair<TValue, TCategory>(value, mapFunction(value))));
        }

        /// <summary>
        /// Each value list is copied and sorted on its own. Categories and their lists are then
        /// kept in two parallel arrays, so a single sort moves each list together with its
        /// category.
        /// </summary>
        public static IEnumerable<KeyValuePair<TCategory, IList<TValue>>> SortDictionary<TCategory, TValue>(IEnumerable<KeyValuePair<TCategory, IEnumerable<TValue>>> inputList, Comparison<TCategory> categorySort, Comparison<TValue> valueSort)
        {
            List<TCategory> categoryList = new List<TCategory>();
            List<List<TValue>> valueList = new List<List<TValue>>();

            foreach (KeyValuePair<TCategory, IEnumerable<TValue>> pair in inputList)
            {
                categoryList.Add(pair.Key);

                List<TValue> valueListForCategory = new List<TValue>(pair.Value);
                // A null comparison falls back to the type's default ordering.
                if (valueSort == null)
                {
                    valueListForCategory.Sort();
                }
                else
                {
                    valueListForCategory.Sort(valueSort);
                }
                valueList.Add(valueListForCategory);
            }

            TCategory[] categoryArray = categoryList.ToArray();
            List<TValue>[] valueArray = valueList.ToArray();
            if (categorySort == null)
            {
                // Array.Sort with a keys array and an items array reorders both by the keys, which
                // keeps each category paired with its list.
                Array.Sort(categoryArray, valueArray);
            }
            else
            {
                Array.Sort(categoryArray, valueArray, new BasicComparer<TCategory>(categorySort));
            }

            // Both arrays have the same length, so Zip never reaches its length check.
            return Zip<TCategory, IList<TValue>>(categoryArray, valueArray);
        }

        public static IEnumerable<KeyValuePair<TCategory, IList<TValue>>> SortDictionary<TCategory, TValue>(IEnumerable<KeyValuePair<TCategory, IEnumerable<TValue>>> inputList)
        {
            return SortDictionary(inputList, null, null);
        }

        /// <summary>
        /// As an iterator, these null checks run only when enumeration starts, not when Zip is
        /// called.
        /// </summary>
        public static IEnumerable<KeyValuePair<T1, T2>> Zip<T1, T2>(IEnumerable<T1> list1, IEnumerable<T2> list2)
        {
            if (list1 == null)
            {
                throw new ArgumentNullException("list1");
            }
            else if (list2 == null)
            {
                throw new ArgumentNullException("list2");
            }

            IEnumerator<T1> iter1 = list1.GetEnumerator();
            IEnumerator<T2> iter2 = list2.GetEnumerator();
            bool list1Active = iter1.MoveNext();
            bool list2Active = iter2.MoveNext();

            while (list1Active && list2Active)
            {
                yield return new KeyValuePair<T1, T2>(iter1.Current, iter2.Current);

                list1Active = iter1.MoveNext();
                list2Active = iter2.MoveNext();
            }

            // A length mismatch is raised only after the pairs both sequences share have already
            // been yielded.
            if (list1Active || list2Active)
            {
                throw new ArgumentException("Input lists are not of the same length", "list1");
            }
        }

        /// <summary>
        /// Returns all keys and all values as two lists in the same order, so the item at index i
        /// in each list came from the same pair.
        /// </summary>
        public static KeyValuePair<IList<T1>, IList<T2>> Unzip<T1, T2>(IEnumerable<KeyValuePair<T1, T2>> inputList)
        {
            List<T1> keys = new List<T1>();
            List<T2> values = new List<T2>();

            foreach (KeyValuePair<T1, T2> pair in inputList)
            {
                keys.Add(pair.Key);
                values.Add(pair.Value);
            }

            return new KeyValuePair<IList<T1>, IList<T2>>(keys, values);
        }

        /// <summary>
        /// The first list holds the elements that match the predicate and the second holds the
        /// rest, each in input order.
        /// </summary>
        public static KeyValuePair<IList<T>, IList<T>> Split<T>(IEnumerable<T> list, Predicate<T> isFirstGroup)
        {
            List<T> firstGroup = new List<T>();
            List<T> secondGroup = new List<T>();

            foreach (T value in list)
            {
                if (isFirstGroup(value))
                {
                    firstGroup.Add(value);
                }
                else
                {
                    secondGroup.Add(value);
                }
            }

            return new KeyValuePair<IList<T>, IList<T>>(firstGroup, secondGroup);
        }
    }
}
