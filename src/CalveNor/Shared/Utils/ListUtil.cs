/*
 * List helpers for shuffling, printing, picking or removing random items, and comparing element by
 * element. Randomness comes from UnityEngine.Random, so results follow Unity's random state.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Random = UnityEngine.Random;

namespace CalveNor.Shared.Utils
{
    class ListUtil
    {
        // FisherYates方式なので、要素数nの場合のアルゴリズムオーダーはO(n)
        public static void Shuffle<T>(IList<T> list)
        {
            int count = list.Count;
            int last = count - 1;
            // Stops before the last index, where only one slot remains. Random.Range excludes
            // count: for 3 items, i=0 picks from 0–2 and i=1 from 1–2. An empty or one-item list
            // is left unchanged.
            for (int i = 0; i < last; ++i)
            {
                int random = Random.Range(i, count);
                T tmp = list[i];
                list[i] = list[random];
                list[random] = tmp;
            }
        }

        /// <summary>
        /// Each item is followed by ", ", so {1, 2} gives "[1, 2, ]" and an empty list gives "[]".
        /// </summary>
        public static string ToString<T>(IList<T> list)
        {
            StringBuilder builder = new StringBuilder();
            
            builder.Append("[");
            
            foreach (var item in list)
            {
                builder.Append(item + ", ");
            }
            
            builder.Append("]");
            
            return builder.ToString();
        }

        // ランダムに値を返す
        public static T GetRandomItem<T>(List<T> list)
        {
            // The list must not be empty: Range(0, 0) returns 0, and indexing an empty list at 0
            // throws.
            var index = UnityEngine.Random.Range(0, list.Count);
            return list[index];
        }
        
        // ランダムに値を返して削除する
        public static T RemoveRandomItem<T>(List<T> list)
        {
            // The same non-empty rule applies here, and removing the item shifts the later items
            // down by one.
            var index = UnityEngine.Random.Range(0, list.Count);
            T item = list[index];
            list.RemoveAt(index);
            return item;
        }
        
        /// <summary>
        /// True only when both lists have the same length and every pair at the same index compares
        /// as 0, so order matters: [1,2] and [2,1] differ.
        /// </summary>
        public static bool EqualItems<T>(List<T> a, List<T> b) where T : IComparable
        {
            if (a.Count != b.Count)
            {
                return false;
            }

            for (int i = 0; i < a.Count; i++)
            {
                if (a[i].CompareTo(b[i]) != 0)
                {
                    return false;
                }
            }
            
            return true;
        }
    }
}
