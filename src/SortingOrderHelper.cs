/*
 * Gives a sorting order that falls as the row rises while keeping the old order's last two digits.
 * For example, row 3 with an old order of -215 gives 15 + 10000 - 300 = 9715.
 */
using System;
public static class SortingOrderHelper
{
    public static int SORTING_POSITION_FAKTOR = 100;
    public static int SORTING_ORDER_LIMIT = 10000;

    public static int CalculateSortingOrder(int yPosition, int oldSortingOrder)
    {
        var absSortingOrder = Math.Abs(oldSortingOrder);
        return (absSortingOrder % SORTING_POSITION_FAKTOR) + SORTING_ORDER_LIMIT - (yPosition * SORTING_POSITION_FAKTOR);
    }
}
