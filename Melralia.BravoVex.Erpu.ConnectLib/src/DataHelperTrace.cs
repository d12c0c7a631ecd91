/*
 * Formats debug traces of the database calls that DataHelperManager makes, writing every line
 * through Debug.WriteLine. The internal Trace overload picks a framed header from TraceType,
 * prints the query text, the procedure name and parameters, or hands each SpInfo to TraceSpInfo,
 * and then prints the elapsed time and a closing frame. TraceSpInfo walks one SpInfo's insert,
 * update, delete, select and non-query parts in that order. It takes each parameter value from a
 * CompanyID or UserID override, from a same-named column of the DataTable in DataValue, or from a
 * default in SpParamsValues. The private Type-based overload formats the same kinds of input
 * without timing or closing frame. The class holds no state; each call stands alone.
 */
#define DEBUG

using System;
using System.Diagnostics;
using System.Data;
using Melralia.Common.Util;

namespace Melralia.BravoVex.Erpu.ConnectLib
{
    /// <summary>
    /// Writes box-framed debug traces of each call. The #define DEBUG at the top keeps these
    /// Debug.WriteLine calls compiled in, even in release builds.
    /// </summary>
    class DataHelperTrace
    {
        #region 추적 방식 매소드

        /// <summary>
        /// Family 기반 추적 방식
        /// </summary>
        /// <param name="type">Family 타입</param>
        /// <param name="name">Family 명</param>
        /// <param name="obj">객체</param>
        internal static void Trace(TraceType type, string name, object obj)
        {
            // The elapsed time printed at the end covers only the formatting of this trace, not
            // the database call. The trace runs before that call starts.
            Stopwatch watch = new Stopwatch();
            // A new Stopwatch is made on each call, so traces from separate calls never share
            // timing.
            watch.Start();   // 실행 시간 체크를 위해 Stopwatch 가동.

            // A TraceType value outside the four cases matches no case, so only the elapsed time
            // and the closing frame are printed.
            switch (type)
            {
                case TraceType.SpInfoCollection:
                    #region SpInfoCollection
                    {
                        Debug.WriteLine("");
                        Debug.WriteLine("┏━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━");
                        Debug.WriteLine("┃─▶ Melralia.Common.Util.SpInfoCollection");
                        Debug.WriteLine("┗━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━");

                        // The cast assumes obj is an SpInfoCollection; any other type throws
                        // InvalidCastException, and a null collection throws
                        // NullReferenceException at the foreach.
                        SpInfoCollection spInfoCol = (SpInfoCollection)obj;
                        // Each SpInfo ends with its own closing frame line, so a collection of
                        // three entries prints three such lines before the final timing frame.
                        foreach (SpInfo spInfo in spInfoCol)
                            TraceSpInfo(spInfo);
                    }
                    #endregion
                    break;

                case TraceType.SpInfo:
                    #region SpInfo
                    {
                        Debug.WriteLine("");
                        Debug.WriteLine("┏━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━");
                        Debug.WriteLine("┃─▶ Melralia.Common.Util.SpInfo");
                        Debug.WriteLine("┗━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━");
                        // A null obj passes this cast but throws NullReferenceException on the
                        // first member access inside TraceSpInfo.
                        TraceSpInfo((SpInfo)obj);
                    }
                    #endregion
                    break;

                case TraceType.Procedure:
                    #region Procedure
                    {
                        Debug.WriteLine("");
                        Debug.WriteLine("┏━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━");
                        Debug.WriteLine("┃─▶ Procedure");
                        Debug.WriteLine("┗━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━");
                        // A null name is formatted as empty text, so the line still prints with
                        // nothing after the colon.
                        Debug.WriteLine(string.Format("┃프로시저 명 : {0}", name));
                        // The as-cast yields null both for a null obj and for a non-array value,
                        // and both go to the single-entry branch below.
                        object[] objs = obj as object[];

                        if (objs == null)
                        {
                            // A non-array parameter value is printed as a single entry at index 0.
                            Debug.WriteLine(string.Format("┃파라미터[0] = {0}", (obj == null ? "null" : obj.ToString())));
                        }
                        else
                        {
                            // One line is printed per element. For example, { "A", null, 5 }
                            // prints index 0 = A, index 1 = null and index 2 = 5.
                            for (int i = 0; i < objs.Length; i++)
                            {
                                Debug.WriteLine(string.Format("┃파라미터[{0}] = {1}", i.ToString(), (objs[i] == null ? "null" : objs[i].ToString())));
                            }
                        }
                        Debug.WriteLine("┗━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━");

                    }
                    #endregion
                    break;

                case TraceType.QueryString:
                    #region QueryString
                    {
                        Debug.WriteLine("");
                        Debug.WriteLine("┏━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━");
                        Debug.WriteLine("┃─▶ Query String");
                        Debug.WriteLine("┗━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━");
                        // The query is printed whole on one formatted line, and a null query
                        // prints as an empty value.
                        Debug.WriteLine(string.Format("┃쿼리 : {0}", obj));
                        Debug.WriteLine("┗━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━");
                    }
                    #endregion
                    break;
            }

            watch.Stop();   // Stopwatch 멈춤.
            TimeSpan elapsedtime = watch.Elapsed;
            // The elapsed time uses TimeSpan's default text form, hours, minutes and seconds with
            // fractional ticks, such as 00:00:00.0001234.
            Debug.WriteLine(string.Format("┃실행 시간 : {0}", elapsedtime));
            Debug.WriteLine("┗━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━");
            watch.Reset();  // Stopwatch 초기화.

        } // end method - Trace

        /// <summary>
        /// Type 기반 추적 방식
        /// </summary>
        /// <param name="type">Type 타입</param>
        /// <param name="obj">객체</param>
        private static void Trace(System.Type type, object obj)
        {
            // Types are compared by exact identity, so a subclass of SpInfoCollection or SpInfo
            // does not match here and falls through to the parameter branch at the end.
            if (type == typeof(SpInfoCollection))
            {
                #region Melralia.Common.Util.SpInfoCollection
                Debug.WriteLine("┏━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━");
                Debug.WriteLine("┃─▶ Melralia.Common.Util.SpInfoCollection");
                Debug.WriteLine("┗━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━");

                SpInfoCollection spInfoCol = (SpInfoCollection)obj;
                foreach (SpInfo spInfo in spInfoCol)
                    TraceSpInfo(spInfo);
                #endregion
            }
            else if (type == typeof(SpInfo))
            {
                #region Melralia.Common.Util.SpInfo
                Debug.WriteLine("┏━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━");
                Debug.WriteLine("┃─▶ Melralia.Common.Util.SpInfo");
                Debug.WriteLine("┗━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━");
                TraceSpInfo((SpInfo)obj);


                #endregion
            }
            else if (type == typeof(string))
            {
                #region Query String
                // Unlike the enum-based overload, this branch prints a one-line arrow header with
                // no box frame.
                Debug.WriteLine("\n====> Query String");
                Debug.WriteLine(string.Format("쿼리 : {0}", obj));
                #endregion
            }
            else
            {
                #region String Params
                // Any other type, and also a null type, ends up here, where obj is treated as a
                // parameter array.
                object[] objs = obj as object[];

                if (objs == null)
                {
                    Debug.WriteLine(string.Format("파라미터[0] = {0}", (obj == null ? "null" : obj.ToString())));
                }
                else
                {
                    for (int i = 0; i < objs.Length; i++)
                    {
                        // Each line carries a fixed leading [0] before the element index, so three
                        // elements print as [0][0], [0][1] and [0][2].
                        Debug.WriteLine(string.Format("파라미터[0][{0}] = {1}", i.ToString(), (objs[i] == null ? "null" : objs[i].ToString())));
                    }
                }
                #endregion
            }

        } // end method - Trace

        /// <summary>
        /// SpInfo 기반 추적 방식
        /// </summary>
        /// <param name="spInfo"></param>
        private static void TraceSpInfo(SpInfo spInfo)
        {
            // DataValue must be a DataTable or null, or this cast throws. A null table skips all
            // insert, update and delete output, while the select and non-query parts still print.
            DataTable dataTable = (DataTable)spInfo.DataValue;

            // This variable is shared by all row sections, so each parameter lookup sets it back
            // to null first. A missing value then never shows the previous parameter's value.
            object valueForTrace = null;

            if (!string.IsNullOrEmpty(spInfo.SpNameInsert))
            {
                #region Insert
                // With the insert name set but no insert parameter list, nothing at all is printed
                // for the insert part.
                if (spInfo.SpParamsInsert != null)
                {
                    if (dataTable != null)
                    {
                        // The insert name is printed only when added or detached rows exist. Even
                        // so, the row loop below still runs in every case.
                        if (dataTable.GetChanges(DataRowState.Added) != null || dataTable.GetChanges(DataRowState.Detached) != null)
                            Debug.WriteLine(string.Format("┃sp.SpNameInsert = {0}", spInfo.SpNameInsert));

                        for (int row = 0; row < dataTable.Rows.Count; row++)
                        {
                            // Only added rows produce a block. For example, a table with two added
                            // rows and one modified row prints two insert blocks here and one
                            // update block further down.
                            if (dataTable.Rows[row].RowState == DataRowState.Detached || dataTable.Rows[row].RowState == DataRowState.Added)
                            {
                                for (int col = 0; col < spInfo.SpParamsInsert.Length; col++)
                                {
                                    // A non-empty CompanyID replaces any CD_COMPANY parameter, and
                                    // a non-empty UserID replaces ID_INSERT and ID_UPDATE. The
                                    // names are compared without regard to case.
                                    if (!string.IsNullOrEmpty(spInfo.CompanyID) && spInfo.SpParamsInsert[col].ToUpper().Equals("CD_COMPANY"))
                                        Debug.WriteLine(string.Format("┃sp.SpParamsInsert[{0}] = {1}", col.ToString(), spInfo.CompanyID));
                                    else if (!string.IsNullOrEmpty(spInfo.UserID) &&
                                             (spInfo.SpParamsInsert[col].ToUpper().Equals("ID_INSERT")
                                              || spInfo.SpParamsInsert[col].ToUpper().Equals("ID_UPDATE")))
                                        Debug.WriteLine(string.Format("┃sp.SpParamsInsert[{0}] = {1}", col.ToString(), spInfo.UserID));
                                    else
                                    {
                                        // A parameter is taken from the row's column of the same
                                        // name. Otherwise the default value for insert is used.
                                        valueForTrace = null;
                                        // Columns[name] returns null when the table has no column
                                        // of that name, which sends the lookup to the defaults
                                        // kept for the insert action.
                                        if (dataTable.Columns[spInfo.SpParamsInsert[col]] != null)
                                            valueForTrace = dataTable.Rows[row][spInfo.SpParamsInsert[col]];
                                        else
                                        {
                                            // When neither a column nor a default exists, the
                                            // value prints as empty. For example, parameter 2
                                            // named QTY with no QTY column and no default prints
                                            // sp.SpParamsInsert[2] = with nothing after it.
                                            SingleValue value = spInfo.SpParamsValues[ActionState.Insert, spInfo.SpParamsInsert[col]];
                                            if (value != null)
                                                valueForTrace = value.DefaultValue;
                                        }

                                        Debug.WriteLine(string.Format("┃sp.SpParamsInsert[{0}] = {1}", col.ToString(), (valueForTrace == null ? string.Empty : valueForTrace.ToString())));
                                    }
                                } // end inner for

                                // A blank line separates the parameter block of one row from the
                                // next.
                                Debug.WriteLine(string.Empty);

                            }
                        } // end for
                    }
                }
                #endregion
            } // end if

            // The update part works like the insert part but selects only Modified rows, and its
            // header depends only on whether modified rows exist.
            if (!string.IsNullOrEmpty(spInfo.SpNameUpdate))
            {
                #region Update
                if (spInfo.SpParamsUpdate != null)
                {
                    if (dataTable != null)
                    {
                        if (dataTable.GetChanges(DataRowState.Modified) != null)
                            Debug.WriteLine(string.Format("┃sp.SpNameUpdate = {0}", spInfo.SpNameUpdate));

                        for (int row = 0; row < dataTable.Rows.Count; row++)
                        {
                            if (dataTable.Rows[row].RowState == DataRowState.Modified)
                            {
                                for (int col = 0; col < spInfo.SpParamsUpdate.Length; col++)
                                {
                                    if (!string.IsNullOrEmpty(spInfo.CompanyID) && spInfo.SpParamsUpdate[col].ToUpper().Equals("CD_COMPANY"))
                                        Debug.WriteLine(string.Format("┃sp.SpParamsUpdate[{0}] = {1}", col.ToString(), spInfo.CompanyID));
                                    else if (!string.IsNullOrEmpty(spInfo.UserID) &&
                                             (spInfo.SpParamsUpdate[col].ToUpper().Equals("ID_INSERT")
                                              || spInfo.SpParamsUpdate[col].ToUpper().Equals("ID_UPDATE")))
                                        Debug.WriteLine(string.Format("┃sp.SpParamsUpdate[{0}] = {1}", col.ToString(), spInfo.UserID));
                                    else
                                    {
                                        valueForTrace = null;
                                        // Column values of a modified row are read from its
                                        // current version, so the trace shows the edited values,
                                        // not the originals.
                                        if (dataTable.Columns[spInfo.SpParamsUpdate[col]] != null)
                                            valueForTrace = dataTable.Rows[row][spInfo.SpParamsUpdate[col]];
                                        else
                                        {
                                            // Defaults are looked up under the Update action, so a
                                            // name defined only for Insert yields an empty value
                                            // here.
                                            SingleValue value = spInfo.SpParamsValues[ActionState.Update, spInfo.SpParamsUpdate[col]];
                                            if (value != null)
                                                valueForTrace = value.DefaultValue;
                                        }

                                        Debug.WriteLine(string.Format("┃sp.SpParamsUpdate[{0}] = {1}", col.ToString(), (valueForTrace == null ? string.Empty : valueForTrace.ToString())));
                                    }
                                }
                                Debug.WriteLine(string.Empty);

                            }
                        }
                    }
                }
                #endregion
            } // end if

            if (!string.IsNullOrEmpty(spInfo.SpNameDelete))
            {
                #region Delete
                // Both the delete parameter list and the table must be present, or the whole
                // delete part is silent.
                if (spInfo.SpParamsDelete != null && dataTable != null)
                {
                    // Values of deleted rows cannot be read through the current row version. So
                    // they are read through a view filtered to Deleted, which exposes the original
                    // values.
                    DataTable dataTableDelete = dataTable.GetChanges(DataRowState.Deleted);

                    // GetChanges returns null when no row has the Deleted state, so this check
                    // keeps the view code from running on a null table.
                    if (dataTableDelete != null)
                    {
                        if (dataTableDelete.Rows.Count > 0)
                        {
                            DataView view = dataTableDelete.DefaultView;
                            view.RowStateFilter = DataViewRowState.Deleted;

                            // Copies the original values into a fresh table with the same columns.
                            // The parameter lookup below then works with ordinary row indexing.
                            DataTable newTable = new DataTable();
                            DataRow newRow = null;
                            #region Test에 의한 수정
                            // Unlike insert and update, the delete name is printed only here,
                            // after deleted rows are known to exist.
                            Debug.WriteLine(string.Format("┃sp.SpNameDelete = {0}", spInfo.SpNameDelete));
                            foreach (DataColumn col in dataTableDelete.Columns)
                            {
                                // Only each column's name and data type are copied; keys,
                                // constraints and defaults of the source table are not.
                                newTable.Columns.Add(col.ColumnName, col.DataType);
                            }

                            // The view's Count covers only rows that pass the Deleted filter, and
                            // view[row][name] returns their original values.
                            for (int row = 0; row < view.Count; row++)
                            {
                                newRow = newTable.NewRow();
                                foreach (DataColumn col in newTable.Columns)
                                {
                                    newRow[col] = view[row][col.ColumnName];
                                }
                                newTable.Rows.Add(newRow);
                            }

                            // Each copied row is an ordinary added row of newTable, so the lookups
                            // below can index it directly without a row-version argument.
                            for (int row = 0; row < newTable.Rows.Count; row++)
                            {
                                for (int col = 0; col < spInfo.SpParamsDelete.Length; col++)
                                {
                                    if (!string.IsNullOrEmpty(spInfo.CompanyID) && spInfo.SpParamsDelete[col].ToUpper().Equals("CD_COMPANY"))
                                        Debug.WriteLine(string.Format("┃sp.SpParamsDelete[{0}] = {1}", col.ToString(), spInfo.CompanyID));
                                    else if (!string.IsNullOrEmpty(spInfo.UserID) &&
                                             (spInfo.SpParamsDelete[col].ToUpper().Equals("ID_INSERT")
                                              || spInfo.SpParamsDelete[col].ToUpper().Equals("ID_UPDATE")))
                                        Debug.WriteLine(string.Format("┃sp.SpParamsDelete[{0}] = {1}", col.ToString(), spInfo.UserID));
                                    else
                                    {
                                        valueForTrace = null;
                                        if (newTable.Columns[spInfo.SpParamsDelete[col]] != null)
                                            valueForTrace = newTable.Rows[row][spInfo.SpParamsDelete[col]];
                                        else
                                        {
                                            // Defaults here are looked up under the Delete action,
                                            // separate from the insert and update defaults.
                                            SingleValue value = spInfo.SpParamsValues[ActionState.Delete, spInfo.SpParamsDelete[col]];
                                            if (value != null)
                                                valueForTrace = value.DefaultValue;
                                        }

                                        Debug.WriteLine(string.Format("┃sp.SpParamsDelete[{0}] = {1}", col.ToString(), (valueForTrace == null ? string.Empty : valueForTrace.ToString())));
                                    }
                                }
                                Debug.WriteLine(string.Empty);
                            } // end for
                            #endregion
                        }
                    }
                }
                #endregion
            } // end if

            // The select and non-query parts do not use DataValue and print even when the table is
            // null.
            if (!string.IsNullOrEmpty(spInfo.SpNameSelect))
            {
                #region Select
                Debug.WriteLine(string.Format("┃sp.SpNameSelect = {0}", spInfo.SpNameSelect));

                // SpParamsSelect is treated as object[]. A non-null value of any other type throws
                // InvalidCastException.
                if ((object[])spInfo.SpParamsSelect != null)
                {
                    // For example, select parameters { "A01", null } print [0] = A01 and [1] =
                    // null; null entries get a leading space before the word.
                    for (int col = 0; col < ((object[])spInfo.SpParamsSelect).Length; col++)
                        Debug.WriteLine(string.Format("┃sp.SpParamsSelect[{0}] = {1}", col.ToString(), ((object[])spInfo.SpParamsSelect)[col] == null ? " null" : ((object[])spInfo.SpParamsSelect)[col].ToString()));
                }
                #endregion
            } // end if

            // ExecuteNonQuery in DataHelperManager fills these non-query fields, and this part
            // prints them in the same way as the select part.
            if (!string.IsNullOrEmpty(spInfo.SpNameNonQuery))
            {
                #region NonQuery
                Debug.WriteLine(string.Format("┃sp.SpNameNonQuery = {0}", spInfo.SpNameNonQuery));

                if ((object[])spInfo.SpParamsNonQuery != null)
                {
                    for (int col = 0; col < ((object[])spInfo.SpParamsNonQuery).Length; col++)
                        Debug.WriteLine(string.Format("┃sp.SpParamsNonQuery[{0}] = {1}", col.ToString(), ((object[])spInfo.SpParamsNonQuery)[col] == null ? " null" : ((object[])spInfo.SpParamsNonQuery)[col].ToString()));
                }
                #endregion
            } // end if
            // This closing line is written for every SpInfo, even when none of the five parts
            // printed anything.
            Debug.WriteLine("┗━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━");
        }
        #endregion

        #region Enum
        /// <summary>
        /// The value chosen selects both the header and how obj is cast in the enum-based Trace.
        /// DataHelperManager passes QueryString with raw query text, Procedure with a name plus a
        /// parameter array, and SpInfo or SpInfoCollection with those objects.
        /// </summary>
        internal enum TraceType
        {
            SpInfoCollection,
            SpInfo,
            Procedure,
            QueryString
        }
        #endregion
    }
}
