/*
 * Static helpers that work on ADO.NET DataTables in memory: comparing schemas and rows, building
 * lookup tables from enums, grouping with aggregates, filtering, sorting, taking distinct or top
 * rows, joining two tables and building SQL IN lists. Most methods build their result in a new
 * table, either a Clone of the source schema filled by ImportRow or a fresh table with chosen
 * columns, and leave the source rows unchanged. ColumnEqual is the shared value comparison,
 * treating two DBNull values as equal, and is used by the row compare and by SelectDistinct.
 * Transform_MySqlTable turns the MySqlDateTime columns of a copy into DateTime columns, optionally
 * showing a progress form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using MySql.Data.Types;

namespace ZallaFen
{
    /// <summary>
    /// Summary description for TableHelper.
    /// </summary>
    public class SDTableHelper
    {
        /// <summary>
        /// Compares only the schema: same column count, and every column of the first table found
        /// by name in the second with equal DataType and MaxLength.
        /// </summary>
        public static bool TablesCompare(DataTable dt1, DataTable dt2)
        {
            return TablesCompare(dt1, dt2, false);
        }

        /// <summary>
        /// With includeRows the tables must also have equal row counts and equal values, row i
        /// against row i and item j against item j by position in ItemArray, using ColumnEqual.
        /// Differing column counts return false through b's initial value.
        /// </summary>
        public static bool TablesCompare(DataTable dt1, DataTable dt2, bool includeRows)
        {
            bool b = false;
            if (dt1.Columns.Count == dt2.Columns.Count)
            {
                foreach (DataColumn c1 in dt1.Columns)
                {
                    if (!dt2.Columns.Contains(c1.ColumnName)) return false;

                    DataColumn c2 = dt2.Columns[c1.ColumnName];
                    if (c1.DataType != c2.DataType) return false;
                    if (c1.MaxLength != c2.MaxLength) return false;
                }
                if (includeRows)
                {
                    if (dt1.Rows.Count == dt2.Rows.Count)
                    {
                        for (int i = 0; i < dt1.Rows.Count; i++)
                        {
                            object[] items1 = dt1.Rows[i].ItemArray;
                            object[] items2 = dt2.Rows[i].ItemArray;
                            for (int j = 0; j < items1.Length; j++)
                            {
                                if (!ColumnEqual(items1[j], items2[j])) return false;
                            }
                        }
                        b = true;
                    }
                    else return false;
                }
                else b = true;
            }
            return b;

        }

        public static DataTable EnumToDataTable(Type enumType)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Description", typeof(string));
            // The Id column is typed with the enum's underlying integral type.
            dt.Columns.Add("Id", Enum.GetUnderlyingType(enumType));

            foreach (string enumName in Enum.GetNames(enumType))
            {
                // One row per enum name, in Enum.GetNames order; underscores become spaces, so a
                // member named Not_Set is shown as Not Set.
                dt.Rows.Add(new object[] { enumName.Replace('_', ' '), Enum.Parse(enumType, enumName) });
            }
            return dt;
        }

        /// <summary>
        /// Group By
        /// </summary>
        /// <param name="sourcetable">Source Table for calculating aggregates</param>
        /// <param name="aggregate_columns">Columns to calculate eg: "grade", "credits".  Data types will be preserved</param>
        /// <param name="aggregate_functions">Functions to apply eg: "avg", "max". </param>
        /// <param name="column_types">Data types eg: typeof(double)</param>
        /// <param name="group_by_columns">Columns to group eg: "Level", "Nsip"</param>
        public static DataTable GroupBy(
            DataTable sourcetable,
            string[] aggregate_columns,
            string[] aggregate_functions,
            Type[] column_types,
            string[] group_by_columns)
        {
            // Create the new table with distinct vales for the group_by
            DataView DV = new DataView(sourcetable);
            // ToTable with distinct set to true yields one row per distinct combination of the
            // group-by columns, and that row becomes the output row for its group.
            DataTable sortedTable = DV.ToTable(true, group_by_columns);

            // Add columns for the Aggregates
            for (int i = 0; i < aggregate_columns.Length; i++)
                sortedTable.Columns.Add(aggregate_columns[i], column_types[i]);

            // Compute the Aggregate for each group
            foreach (DataRow sortedRow in sortedTable.Rows)
            {
                List<string> strWhere = new List<string>();
                // A null group value matches its rows only through IS NULL.
                for (int i = 0; i < group_by_columns.Length; i++)
                    strWhere.Add(sortedRow.IsNull(group_by_columns[i]) ? String.Format("[{0}] IS NULL", group_by_columns[i]) : String.Format("[{0}] = '{1}'",group_by_columns[i],sortedRow[group_by_columns[i]].ToString().Replace("'","''")));

                // Values are written as quoted text with single quotes doubled, so for Level =
                // O'Neil and a null Nsip the filter is [Level] = 'O''Neil' AND [Nsip] IS NULL.
                string filterPredicate = String.Join(" AND ", strWhere.ToArray());

                for (int i = 0; i < aggregate_columns.Length; i++)
                    sortedRow[aggregate_columns[i]] = sourcetable.Compute(aggregate_functions[i] + "(" + aggregate_columns[i] + ")", filterPredicate);
            }

            return sortedTable;
        }

        public static DataTable Select(DataTable SourceTable, string WhereCondition)
        {
            return Select(SourceTable, WhereCondition, "");
        }

        public static DataTable Select(DataTable SourceTable, string WhereCondition, string SortCondition)
        {
            return Select(SourceTable, WhereCondition, SortCondition, "");
        }
        
        public static DataTable Select(DataTable SourceTable, string WhereCondition, string SortCondition, string SelectCondition)
        {
            List<string> lstSelectConditions = null;
             if (!string.IsNullOrEmpty(SelectCondition))
            {
                string SelectConditionCopy = SelectCondition;
                // A leading SELECT keyword is dropped case-insensitively, then all spaces are
                // removed and the rest is split on commas, so select Id, Name gives the column
                // list Id and Name.
                if (SelectConditionCopy.ToUpper().StartsWith("SELECT "))
                {
                    SelectConditionCopy = SelectConditionCopy.Substring(7);
                }
                string SelectConditionCompressed = SelectConditionCopy.Replace(" ", "");
                lstSelectConditions = new List<string>(SelectConditionCompressed.Split(new char[]{','}));
            }
            // An empty or null column string passes a null list, which keeps every column.
            return Select(SourceTable, WhereCondition, SortCondition, lstSelectConditions);
        }

        public static DataTable Select(DataTable SourceTable, string WhereCondition, string SortCondition, List<string> SelectCondition)
        {
            // Clone copies the schema without rows; ImportRow then adds copies of the matched
            // rows, so the source table is not changed.
            DataTable dtblResult = SourceTable.Clone();

            DataRow[] theRows = SourceTable.Select(WhereCondition, SortCondition);
            foreach (DataRow tRow in theRows)
            {
                dtblResult.ImportRow(tRow);
            }

            #region Select Columns -> Remove Columns
            if (SelectCondition != null)
            {
                // Columns are walked from the end so RemoveAt does not shift the indices still to
                // be visited; names not in the list, compared exactly and case-sensitively, are
                // dropped.
                for (int i = dtblResult.Columns.Count - 1; i >= 0; i--)
                {
                    if (!SelectCondition.Contains(dtblResult.Columns[i].ColumnName))
                    {
                        dtblResult.Columns.RemoveAt(i);
                    }
                }
            }//Select Columns
            #endregion

            return dtblResult;
        }

        public static DataTable SelectDistinct(DataTable SourceTable, string FieldName)
        {
            DataTable dtble = new DataTable(SourceTable.TableName);
            dtble.Columns.Add(FieldName, SourceTable.Columns[FieldName].DataType);
            object LastValue = null;
            // Sorting by the field makes equal values adjacent, so comparing each row with only
            // the last kept value is enough: values 3, 1, 3 sort to 1, 3, 3 and give the rows 1
            // and 3.
            foreach (DataRow dr in SourceTable.Select("", FieldName))
            {
                // LastValue starts as null, which no column value equals, so the first sorted row
                // is always kept; a DBNull value is a real object, so adjacent DBNull rows are
                // kept once.
                if (LastValue == null || !(ColumnEqual(LastValue, dr[FieldName])))
                {
                    LastValue = dr[FieldName];
                    dtble.Rows.Add(new object[] { LastValue });
                }
            }
            return dtble;
        }

        public static DataTable SelectDistinct(string TableName, DataTable SourceTable, string FieldName)
        {
            DataTable dt = SelectDistinct(SourceTable, FieldName);
            dt.TableName = TableName;
            return dt;
        }

        public static DataTable SelectTop(DataTable SourceTable, int iTop)
        {
            DataTable dtbl = SourceTable.Clone();

            int iRows = SourceTable.Rows.Count;

            // Rows are taken in the Rows collection order; a count above the row total returns all
            // rows, and zero or a negative count returns an empty clone.
            for (int ii = 0; ii < iTop; ii++)
            {
                if (ii < iRows)
                {
                    dtbl.ImportRow(SourceTable.Rows[ii]);
                }
            }
            return dtbl;
        }

        public static string SqlInString(DataTable SourceTable, string FieldName)
        {
            string strInClause = "";

            // Values are deduplicated first, so each distinct value appears once in the list.
            DataTable dtblDistinct = SelectDistinct(SourceTable, FieldName);

            int ii = dtblDistinct.Rows.Count;

            if (ii > 0)
            {
                strInClause = " IN (";
            }

            for (int i = 0; i < ii; i++)
            {
                if (i > 0)
                {
                    strInClause += ",";
                }
                // Each value is formatted by DataHandler.CSqlVal with a type code that
                // DataHandler.CSystem2SDType derives from the column's .NET type.
                strInClause += DataHandler.CSqlVal(dtblDistinct.Rows[i][FieldName], DataHandler.CSystem2SDType(dtblDistinct.Columns[FieldName].DataType));

            }

            // An empty table gives an empty string rather than IN (), and a non-empty result
            // begins with a space, ready to follow a column name.
            if (!string.IsNullOrEmpty(strInClause))
            {
                strInClause += ")";
            }

            return strInClause;

        }

        public static string SqlInString(List<int> lstIds)
        {
            string strInClause = "";


            int ii = lstIds.Count;

            if (ii > 0)
            {
                strInClause = " IN (";
            }

            for (int i = 0; i < ii; i++)
            {
                if (i > 0)
                {
                    strInClause += ",";
                }
                // For ids 4 and 7 the result is IN (4,7) with a leading space; integers are
                // written with ToString and not quoted.
                strInClause += lstIds[i].ToString();

            }

            if (!string.IsNullOrEmpty(strInClause))
            {
                strInClause += ")";
            }

            return strInClause;

        }

        public static string SqlInString(List<string> lstIds)
        {
            string strInClause = "";


            int ii = lstIds.Count;

            if (ii > 0)
            {
                strInClause = " IN (";
            }

            for (int i = 0; i < ii; i++)
            {
                if (i > 0)
                {
                    strInClause += ",";
                }
                // Each string is formatted by DataHandler.CSqlVal as a string type; unlike the
                // table overload, duplicates are not removed.
                strInClause += DataHandler.CSqlVal(lstIds[i], DataTypes.enuSDTypeCodes.TypeString);

            }

            if (!string.IsNullOrEmpty(strInClause))
            {
                strInClause += ")";
            }

            return strInClause;
        }

        public static DataTable OrderBy(DataTable SourceTable, string SortClause)
        {
            DataTable dtblResult = SourceTable.Clone();

            // An empty filter selects every row, so the result holds all rows reordered by the
            // sort clause.
            DataRow[] theRows = SourceTable.Select("", SortClause);
            foreach (DataRow tRow in theRows)
            {
                dtblResult.ImportRow(tRow);
            }

            return dtblResult;
        }

        public static DataTableReader GetReader(DataTable SourceTable)
        {
            return SourceTable.CreateDataReader();
        }

        #region private functions

        private static bool ColumnEqual(object A, object B)
        {
            // Compares two values to see if they are equal.  Also compares DBNULL.Value.

            // Note: If your DataTable contains object fields, then you must extend this
            // function to handle them in a meaningful way if you intend to group on them.

            if (A == DBNull.Value && B == DBNull.Value) //  both are DBNull.Value
                return true;
            // DBNull.Value is a single shared instance, so reference comparison with == detects
            // it; one DBNull against a value is unequal.
            if (A == DBNull.Value || B == DBNull.Value) //  only one is DBNull.Value
                return false;
            // Equals on boxed values also compares types, so an int 1 and a long 1 are unequal.
            return (A.Equals(B));  // value type standard comparison
        }
        #endregion

        /// <summary>
        /// prüft, ob eine spalte in einer datatable oder row vorhanden ist
        /// </summary>
        public static bool DataTable_ColumnExists(DataTable dt, string columnName)
        {
            return dt.Columns.Contains(columnName);
        }


        public static bool DataRow_ColumnExists(DataRow dc, string columnName)
        {
            // The check goes through the row's owning table, so it reflects that table's current
            // columns.
            return dc.Table.Columns.Contains(columnName);
        }

        /// <summary>
        /// prüft, ob eine oder mehrere spaltenwerte in einer datatable vorhanden sind
        /// </summary>
        public static bool DataTable_RowExists(DataTable dt, DataRow dr, string[] columnames)
        {
            bool bRes = false;
            // A null row gives false, and any exception inside, such as an unknown column name in
            // dt or dr, is swallowed so the result stays false.
            try
            {
                if (dr != null)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        int iCount = 0;
                        foreach (string columname in columnames)
                        {
                            // Values are compared as ToString text, so an int 1 and the string 1
                            // match, and DBNull, whose text is empty, matches an empty string.
                            if (dt.Rows[i][columname].ToString() == dr[columname].ToString())
                                iCount ++;
                        }
                        // A row counts as present only when every listed column matched; with an
                        // empty name list the count 0 equals the length 0, so any table with rows
                        // returns true.
                        if (iCount == columnames.Length)
                        {
                            bRes = true;
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
            return bRes;
        }

        public static bool DataTable_RowExists(DataTable dt, DataRow dr, string[] columnames, string[] columnamesrow)
        {
            bool bRes = false;
            try
            {
                if (dr != null)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        int iCount = 0;
                        for (int t = 0; t < columnames.Length; t ++)
                        {
                            // Names are paired by index, columnames[t] in dt against
                            // columnamesrow[t] in dr, so a row can be matched on differently named
                            // columns; a shorter columnamesrow throws inside and yields false.
                            if (dt.Rows[i][columnames[t]].ToString() == dr[columnamesrow[t]].ToString())
                                iCount++;
                        }
                        if (iCount == columnames.Length)
                        {
                            bRes = true;
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
            return bRes;
        }

        public static bool DataTable_RowExists(DataTable dt, DataRow dr, List<string> columnames)
        {
            bool bRes = false;
            try
            {
                if (dr != null)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        int iCount = 0;
                        foreach (string columname in columnames)
                        {
                            // Same matching as the array overload, by the ToString text of each
                            // named column, for a list of names.
                            if (dt.Rows[i][columname].ToString() == dr[columname].ToString())
                                iCount ++;
                            
                        }
                        if (iCount == columnames.Count)
                        {
                            bRes = true;
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
            return bRes;
        }

        public static bool DataTable_RowExists(DataTable dt, DataRow dr, List<string> columnames, List<string> columnamesrow)
        {
            bool bRes = false;
            try
            {
                if (dr != null)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        int iCount = 0;
                        for (int t = 0; t < columnames.Count; t++)
                        {
                            // Same index pairing as the array overload, with columnamesrow read at
                            // each index of columnames.
                            if (dt.Rows[i][columnames[t]].ToString() == dr[columnamesrow[t]].ToString())
                                iCount++;
                        }
                        if (iCount == columnames.Count)
                        {
                            bRes = true;
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
            return bRes;
        }

        /// <summary>
        /// addiert die betr. Spalte aller Zeilen einer datatable
        /// </summary>
        public static double DataTable_SumColumn(DataTable dt, string sColumname)
        {
            return DataTable_SumColumn(dt, sColumname, "");
        }

        public static double DataTable_SumColumn(DataTable dt, string sColumname, string sFilter)
        {

            double dSum = 0;
            try
            {
                // Compute sums the column over rows matching sFilter, an empty filter meaning all
                // rows; DataHandler.CDouble converts the result, and any exception, such as an
                // unknown column or a bad filter, returns 0.
                dSum = DataHandler.CDouble(dt.Compute("sum(" + sColumname + ")", sFilter));


            }
            catch
            {
            }
            return dSum;
        }

        public static DataTable Transform_MySqlTable(DataTable dt)
        {
            return Transform_MySqlTable(dt, false);
        }

        public static DataTable Transform_MySqlTable(DataTable dt, bool bShowProgress)
        {
            // A null table is returned as null; otherwise the work is done on a Copy, leaving dt
            // unchanged.
            if (dt == null) return dt;
            DataTable result = dt.Copy();
            List<DataColumn> dateColumns = new List<DataColumn>();
            for (int i = 0; i < result.Columns.Count; i++)
            {
                if (result.Columns[i].DataType == typeof(MySqlDateTime))
                {
                    dateColumns.Add(result.Columns[i]);
                }
            }
            // Without MySqlDateTime columns the copy is returned as it is.
            if (dateColumns.Count == 0) { return result; }

            int max = dt.Rows.Count;
            int current = 0;
            
            DataColumn cNew;

            ProgressForm frmProgress = null;

            try
            {
                for (int i = 0; i < dateColumns.Count; i++)
                {
                    // The temporary column prefix must not collide with an existing column, or Add
                    // throws.
                    cNew = new DataColumn("tmp_" + dateColumns[i].ColumnName, System.Type.GetType("System.DateTime"));
                    // A DateTime column is added beside each MySqlDateTime column because a
                    // column's DataType cannot be changed once the table holds rows.
                    result.Columns.Add(cNew);
                }

                if (bShowProgress)
                {
                    frmProgress = new ProgressForm("Lade Daten...", "", max, 9f);
                    frmProgress.Show();
                }


                foreach (DataRow dr in result.Rows)
                {
                    for (int i = 0; i < dateColumns.Count; i++)
                    {
                        // DBNull source values are skipped, leaving the new column DBNull; other
                        // values are converted by DataHandler.CDate.
                        if (!DBNull.Value.Equals(dr[dateColumns[i].ColumnName]))
                            dr["tmp_" + dateColumns[i].ColumnName] = DataHandler.CDate(dr[dateColumns[i].ColumnName]);
                    }

                    current++;

                    // The progress form advances once per row, with a status showing the current
                    // and total row count.
                    if (frmProgress != null) frmProgress.StepAndStatus("Zeile " + current.ToString() + " von " + max.ToString());
                }

                if (frmProgress != null) frmProgress.CloseAndDispose();

                for (int i = 0; i < dateColumns.Count; i++)
                {
                    // SetOrdinal moves the new column to the original's position before the
                    // original is removed: with columns a, d, tmp_d and d at 1, the order becomes
                    // a, tmp_d, d, then a, tmp_d, and the rename gives a, d. The rename must
                    // follow Remove because column names in a table must be unique.
                    result.Columns["tmp_" + dateColumns[i].ColumnName].SetOrdinal(dateColumns[i].Ordinal);
                    result.Columns.Remove(dateColumns[i].ColumnName);
                    result.Columns["tmp_" + dateColumns[i].ColumnName].ColumnName = dateColumns[i].ColumnName;
                }
            }
            catch
            {
                // On failure the progress form is disposed and the error goes to the caller, not a
                // part-converted table.
                if (frmProgress != null) frmProgress.Dispose();
                throw;
            }

                

            return result;
        }

        /// <param name="First">1st data table for joining</param>
        /// <param name="Second">2nd data table for joining</param>
        /// <param name="FJC">array of columns to join from the 1st</param>
        /// <param name="SJC">array of columns to join from the 2nd</param>
        /// <returns>returns a datatable where both tables are joined in an INNER JOIN</returns>
        public static DataTable InnerJoin(DataTable First, DataTable Second, DataColumn[] FJC, DataColumn[] SJC)
        {
            DataTable table = new DataTable("Join");

            using (DataSet set = new DataSet())
            {
                // Copies are added because a DataTable can belong to only one DataSet, and the
                // relation needs both tables in the same set.
                set.Tables.AddRange(new DataTable[] { First.Copy(), Second.Copy() });

                DataColumn[] parentcolumns = new DataColumn[FJC.Length];
                for (int i = 0; i < parentcolumns.Length; i++)
                {
                    // Join columns are located in the copies by name, so the passed columns only
                    // supply names.
                    parentcolumns[i] = set.Tables[0].Columns[FJC[i].ColumnName];
                }

                DataColumn[] childcolumns = new DataColumn[SJC.Length];
                for (int i = 0; i < childcolumns.Length; i++)
                {
                    childcolumns[i] = set.Tables[1].Columns[SJC[i].ColumnName];
                }

                // createConstraints is false, so no unique constraint is put on the parent columns
                // and duplicate keys on either side are allowed; each parent then joins with each
                // of its matching children.
                DataRelation relation = new DataRelation(string.Empty, parentcolumns, childcolumns, false);
                set.Relations.Add(relation);

                for (int i = 0; i < First.Columns.Count; i++)
                {
                    table.Columns.Add(First.Columns[i].ColumnName, First.Columns[i].DataType);
                }

                for (int i = 0; i < Second.Columns.Count; i++)
                {
                    if (!table.Columns.Contains(Second.Columns[i].ColumnName))
                    {
                        table.Columns.Add(Second.Columns[i].ColumnName, Second.Columns[i].DataType);
                    }
                    else
                    {
                        // A name already used by the first table gets the suffix _Second, so when
                        // both tables have Id the result has Id and Id_Second.
                        table.Columns.Add(Second.Columns[i].ColumnName + "_Second", Second.Columns[i].DataType);
                    }




                }

                // BeginLoadData suspends notifications, index maintenance and constraints while
                // rows are loaded; EndLoadData restores them.
                table.BeginLoadData();
                foreach (DataRow firstRow in set.Tables[0].Rows)
                {
                    DataRow[] childRows = firstRow.GetChildRows(relation);
                    // Parent rows with no matching child are left out, which makes this an inner
                    // join.
                    if (childRows != null && childRows.Length > 0)
                    {
                        object[] parentArray = firstRow.ItemArray;
                        foreach (DataRow childRow in childRows)
                        {
                            object[] childArray = childRow.ItemArray;
                            // Values are joined by position: all first-table values, then all
                            // second-table values, matching the column order built above.
                            object[] newArray = new object[parentArray.Length + childArray.Length];

                            Array.Copy(parentArray, 0, newArray, 0, parentArray.Length);
                            Array.Copy(childArray, 0, newArray, parentArray.Length, childArray.Length);

                            // With no primary key on the result, LoadDataRow appends a new row
                            // and, with fAcceptChanges true, marks it unchanged.
                            table.LoadDataRow(newArray, true);

                        }

                    }
                }
                table.EndLoadData();

            }

            return table;


        }

        public static DataTable InnerJoin(DataTable First, DataTable Second, DataColumn FJC, DataColumn SJC)
        {
            return SDTableHelper.InnerJoin(First,Second, new DataColumn[] { FJC }, new DataColumn[] { SJC });
        }

        public static DataTable InnerJoin(DataTable First, DataTable Second, string FJC, string SJC)
        {
            // A name missing from a table gives a null column, which throws when InnerJoin reads
            // its ColumnName.
            return SDTableHelper.InnerJoin(First, Second, new DataColumn[] { First.Columns[FJC] }, new DataColumn[] { Second.Columns[SJC] });
        }

        /// <param name="First">1st data table for joining</param>
        /// <param name="Second">2nd data table for joining</param>
        /// <param name="FJC">array of columns to join from the 1st</param>
        /// <param name="SJC">array of columns to join from the 2nd</param>
        /// <returns>returns a datatable where both tables are joined in a LEFT JOIN</returns>
        public static DataTable LeftJoin(DataTable First, DataTable Second, DataColumn[] FJC, DataColumn[] SJC)
        {
            DataTable table = new DataTable("Join");

            using (DataSet set = new DataSet())
            {
                set.Tables.AddRange(new DataTable[] { First.Copy(), Second.Copy() });

                DataColumn[] parentcolumns = new DataColumn[FJC.Length];
                for (int i = 0; i < parentcolumns.Length; i++)
                {
                    parentcolumns[i] = set.Tables[0].Columns[FJC[i].ColumnName];
                }

                DataColumn[] childcolumns = new DataColumn[SJC.Length];
                for (int i = 0; i < childcolumns.Length; i++)
                {
                    childcolumns[i] = set.Tables[1].Columns[SJC[i].ColumnName];
                }

                // Same relation without constraints as in InnerJoin; only the handling of parent
                // rows without children differs.
                DataRelation relation = new DataRelation(string.Empty, parentcolumns, childcolumns, false);
                set.Relations.Add(relation);

                for (int i = 0; i < First.Columns.Count; i++)
                {
                    table.Columns.Add(First.Columns[i].ColumnName, First.Columns[i].DataType);
                }

                for (int i = 0; i < Second.Columns.Count; i++)
                {
                    if (!table.Columns.Contains(Second.Columns[i].ColumnName))
                    {
                        table.Columns.Add(Second.Columns[i].ColumnName, Second.Columns[i].DataType);
                    }
                    else
                    {
                        table.Columns.Add(Second.Columns[i].ColumnName + "_Second", Second.Columns[i].DataType);
                    }




                }

                table.BeginLoadData();
                foreach (DataRow firstRow in set.Tables[0].Rows)
                {
                    DataRow[] childRows = firstRow.GetChildRows(relation);
                    if (childRows != null && childRows.Length > 0)
                    {
                        object[] parentArray = firstRow.ItemArray;
                        foreach (DataRow childRow in childRows)
                        {
                            object[] childArray = childRow.ItemArray;
                            object[] newArray = new object[parentArray.Length + childArray.Length];

                            Array.Copy(parentArray, 0, newArray, 0, parentArray.Length);
                            Array.Copy(childArray, 0, newArray, parentArray.Length, childArray.Length);

                            table.LoadDataRow(newArray, true);

                        }

                    }
                    else
                    {
                        // Unmatched first-table rows are kept with only their own values;
                        // LoadDataRow fills the remaining second-table columns with their default,
                        // DBNull.
                        object[] parentArray = firstRow.ItemArray;
                        object[] newArray = new object[parentArray.Length];
                        Array.Copy(parentArray, 0, newArray, 0, parentArray.Length);
                        table.LoadDataRow(newArray, true);

                    }
                }
                table.EndLoadData();

            }

            return table;


        }

        public static DataTable LeftJoin(DataTable First, DataTable Second, DataColumn FJC, DataColumn SJC)
        {
            return SDTableHelper.LeftJoin(First, Second, new DataColumn[] { FJC }, new DataColumn[] { SJC });
        }

        public static DataTable LeftJoin(DataTable First, DataTable Second, string FJC, string SJC)
        {
            return SDTableHelper.LeftJoin(First, Second, new DataColumn[] { First.Columns[FJC] }, new DataColumn[] { Second.Columns[SJC] });
        }

    }
}
