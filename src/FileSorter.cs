/*
 * Returns a new table holding the input table's rows in sorted order. Each row is wrapped in a
 * FileSortRow together with its original index and the sort options, and FileSortRow's own
 * comparison orders the list. Values are then copied into a schema clone, so the input table is
 * left unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace RenraLor
{
    public class FileSorter
    {

        public static DataTable SortFileDataTable(DataTable dt, string sortmode, bool sortdesc, bool numericStringSort)
        {
            List<FileSortRow> res = new List<FileSortRow>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                FileSortRow resrow = new FileSortRow(dt.Rows[i], i, sortmode, sortdesc, numericStringSort);
                res.Add(resrow);
            }
            res.Sort();

            // Clone copies the columns but no rows.
            DataTable dt0 = dt.Clone();

            for (int i = 0; i < res.Count; i++)
            {
                DataRow dri = res[i].DataRow;
                // A DataRow cannot be added to a second table, so its values are copied column by
                // column into a new row instead.
                DataRow dr = CopyDataRow(dt0, dri);
                dt0.Rows.Add(dr);
            }
            return dt0;
        }
        private static DataRow CopyDataRow(DataTable dt0, DataRow dri)
        {
            DataRow dr = dt0.NewRow();
            for (int j = 0; j < dt0.Columns.Count; j++)
            {
                dr[j] = dri[j];
            }
            return dr;
        }
    }
}
