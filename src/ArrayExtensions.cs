using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public static class ArrayExtensions
{
    /// <summary>
    /// The upper bound of the int Range is exclusive, so any index is valid; an empty array throws.
    /// </summary>
    public static T RandomItem<T>(this T[] array)
    {
        return array[UnityEngine.Random.Range(0, array.Length)];
    }

    public static T[] RandomArray<T>(this T[] array, int count)
    {
        T[] new_array = new T[count];
        for (int i = 0; i < count; i++)
        {
            // Unique picks only when fewer are asked for than the array holds distinct values;
            // otherwise duplicates are allowed, because filling count slots from fewer values could
            // never finish.
            if (count < array.Distinct().Count())
            {
                T item = array.RandomItem();
                // Only the slots filled so far count as taken.
                while (new_array.Take(i).Contains(item))
                {
                    item = array.RandomItem();
                }
                new_array[i] = item;
            }
            else
            {
                new_array[i] = array.RandomItem();
            }

        }
        return new_array;
    }


    public static T[] RandomArray<T>(this T[] array, int count, bool canRepeat)
    {
        T[] new_array = new T[count];
        for (int i = 0; i < count; i++)
        {
            if (count < array.Distinct().Count())
            {
                T item = array.RandomItem();

                if (!canRepeat)
                {
                    while (new_array.Take(i).Contains(item))
                    {
                        item = array.RandomItem();
                    }
                }
                new_array[i] = item;

            }
            else
            {
                new_array[i] = array.RandomItem();
            }

        }
        return new_array;
    }

    public static bool Contains<T>(this T[] array, T obj)
    {
        for(int i = 0; i < array.Length; i++)
        {
            // Null slots are skipped, so a null obj never matches.
            if (array[i] != null && array[i].Equals(obj))
                return true;
        }
         
        return false;
    }

    public static Transform[] Childs(this Transform transform)
    {
        // Direct children only, in sibling order.
        Transform[] childs = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            childs[i] = transform.GetChild(i);
        }
        return childs;
    }

    /// <summary>
    /// Returns the last element; an empty list throws.
    /// </summary>
    public static T LastItem<T>(this List<T> list)
    {
        return list[list.Count - 1];
    }
}
