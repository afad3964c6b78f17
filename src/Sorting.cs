/*
 * Sorts a list in place by comparing each position with every later one and swapping whenever
 * conditionMet(later, earlier) holds. conditionMet should therefore say whether its first argument
 * belongs before its second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Sorting<T>
{
    public static void BubbleSort(ref List<T> listToSort, Func<T, T, bool> conditionMet)
    {
        for(int i = 0; i < listToSort.Count; i++)
        {
            for(int j = i + 1; j< listToSort.Count; j++)
            {
                // With (a, b) => a < b, the list [3, 1, 2] becomes [1, 3, 2] after i = 0 and [1,
                // 2, 3] after i = 1.
                if(conditionMet(listToSort[j], listToSort[i]))
                {
                    var temp = listToSort[i];
                    listToSort[i] = listToSort[j];
                    listToSort[j] = temp;
                }
            }
        }
    }
}
