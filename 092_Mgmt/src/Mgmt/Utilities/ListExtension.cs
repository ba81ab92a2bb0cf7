/*
 * Extension methods for IList<T>: adding or removing items while avoiding duplicates, testing for
 * null or empty, and filtering or matching string lists. Membership checks use the list's
 * Contains, so equality is whatever the element type defines. Each check scans the list, which
 * makes DistinctAddRange quadratic in the worst case.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mgmt.Utilities
{
    public static class ListExtension
    {
        public static void DistinctAddRange<T>(this IList<T> list, IEnumerable<T> collection)
        {
            foreach (T item in collection)
            {
                // The check runs against the list as it grows, so duplicates inside collection are
                // also dropped: adding [a, a, b] to [b] gives [b, a].
                if (!list.Contains(item))
                {
                    list.Add(item);
                }
            }
        }

        public static void AddIfNotNullOrExists<T>(this IList<T> list, T item)
        {
            // A null item is ignored rather than added.
            if (item == null)
            {
                return;
            }

            if (list.Contains(item))
            {
                return;
            }

            list.Add(item);
        }

        public static void RemoveIfExists<T>(this IList<T> list, T item)
        {
            // Remove deletes only the first equal element, so other copies stay in the list.
            if (item == null)
            {
                return;
            }

            if (list.Contains(item))
            {
                list.Remove(item);
            }
        }


        /// <summary>
        /// 判断列表是否为空或无元素
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        public static Boolean IsNullOrEmpty<T>(this IList<T> list)
        {
            // A null list counts as empty, so callers need no separate null check.
            if (list == null)
            {
                return true;
            }

            if (list.Count == 0)
            {
                return true;
            }

            return false;

        }


        /// <summary>
        /// 两个字符串列表求交集(第一个列表中出现在第二个列表中的元素将被保留在第一个列表中)
        /// </summary>
        /// <param name="strList"></param>
        /// <param name="other"></param>
        /// <returns></returns>
        public static void StringListIntersectWith(
            this IList<String> strList,
            IEnumerable<String> other,
            StringComparer comparer)
        {
            var otherList = other.ToList();

            var listToRemove = new List<String>();
            // Matches are collected first and removed afterwards, because changing a List<T> while
            // it is being enumerated throws. Example: [A, b, c] against [a, B] with an ignore-case
            // comparer keeps A and b and removes c.
            foreach (var strItem in strList)
            {
                // 不在otherList中
                if (!other.Contains(strItem, comparer))
                {
                    listToRemove.Add(strItem);
                }
            }

            foreach (var strToRomeve in listToRemove)
            {
                // The items removed here came from strList itself, so the list's default equality
                // finds them, and each collected duplicate removes one copy.
                strList.Remove(strToRomeve);
            }

        }


        /// <summary>
        /// 此List中是否任意一个字符串是以prefixList中的某个字符串开头
        /// </summary>
        /// <param name="strList"></param>
        /// <param name="prefixList"></param>
        /// <returns></returns>
        public static Boolean AnyStartWith(
            this IList<String> strList,
            IEnumerable<String> prefixList,
            StringComparison stringComparison = StringComparison.OrdinalIgnoreCase)
        {
            // With the default OrdinalIgnoreCase, "abcd" matches the prefix "AB".
            var _matchedStrList = strList.Where(
                                    str => prefixList.Any(
                                        prefix => str.StartsWith(prefix, stringComparison))
                                      );

            if (_matchedStrList.Count() > 0)
            {
                return true;
            }

            return false;
        }
    }
}
