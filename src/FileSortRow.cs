/*
 * Sorts rows of the file list by wrapping each DataRow with its starting position and the chosen
 * sort settings, so that a standard sort can order them through CompareTo. CompareTo reads the
 * column named by sortmode from both rows and picks one of three comparisons: dates when both
 * values are DateTime, the digit-aware CompareNumericStrings when numericStringSort is set, and a
 * case-insensitive ordinal comparison of the text otherwise. Descending order negates that result,
 * and the stored index settles any tie.
 */
using System;
using System.Data;

namespace RenraLor
{
    /// <summary>
    /// One row of the table that FileSorter sorts. Rows compare on the value of the column named
    /// by sortmode; rows with equal values keep their original order.
    /// </summary>
    public class FileSortRow : IComparable
    {
        public DataRow DataRow;
        private int index;
        private string sortmode;
        private bool sortdesc;
        private bool numericStringSort;

        public FileSortRow(DataRow row, int index, string sortmode, bool sortdesc, bool numericStringSort)
        {
            this.DataRow = row;
            this.index = index;
            this.sortmode = sortmode;
            this.sortdesc = sortdesc;
            this.numericStringSort = numericStringSort;
        }

        public int CompareTo(object obj)
        {
            // Any other type of obj throws InvalidCastException here.
            FileSortRow other = (FileSortRow)obj;
            object value = DataRow[sortmode];
            object otherValue = other.DataRow[sortmode];

            int result;
            // Both values must be DateTime; a DBNull date pairs with text instead, and
            // DBNull.ToString() is empty, so it sorts first when ascending.
            if (value is DateTime && otherValue is DateTime)
            {
                result = ((DateTime)value).CompareTo((DateTime)otherValue);
            }
            else if (numericStringSort)
            {
                result = CompareNumericStrings(value.ToString(), otherValue.ToString());
            }
            else
            {
                result = string.Compare(value.ToString(), otherValue.ToString(), StringComparison.OrdinalIgnoreCase);
            }

            if (sortdesc) result = -result;
            // The index comparison is applied after the negation, so ties stay in their original
            // order even when sorting descending.
            return result != 0 ? result : index.CompareTo(other.index);
        }

        /// <summary>
        /// Compares without case, and runs of digits by their value, so "doc2" comes before
        /// "doc10".
        /// </summary>
        private static int CompareNumericStrings(string a, string b)
        {
            int i = 0, j = 0;
            while (i < a.Length && j < b.Length)
            {
                int result;
                if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
                {
                    int startA = i, startB = j;
                    while (i < a.Length && char.IsDigit(a[i])) i++;
                    while (j < b.Length && char.IsDigit(b[j])) j++;
                    // Leading zeros are trimmed so "007" and "7" compare as equal, and the scan
                    // then goes on past them.
                    string digitsA = a.Substring(startA, i - startA).TrimStart('0');
                    string digitsB = b.Substring(startB, j - startB).TrimStart('0');
                    // Digit runs are never parsed, so long runs cannot overflow: a longer trimmed
                    // run is the larger number ("7" against "10": length 1 < 2 gives -1), and runs
                    // of equal length compare digit by digit.
                    result = digitsA.Length != digitsB.Length ? digitsA.Length.CompareTo(digitsB.Length) : string.CompareOrdinal(digitsA, digitsB);
                }
                else
                {
                    // Outside digit runs the strings compare one character at a time, ignoring
                    // case.
                    result = string.Compare(a, i, b, j, 1, StringComparison.OrdinalIgnoreCase);
                    i++;
                    j++;
                }
                if (result != 0) return result;
            }
            // When one string runs out, the one with characters left sorts after, so "doc" comes
            // before "doc1".
            return (a.Length - i).CompareTo(b.Length - j);
        }
    }
}
