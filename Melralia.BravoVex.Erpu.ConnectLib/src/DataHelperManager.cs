/*
 * Exposes the plug-in through static methods shared by the whole process, and Initialize must run
 * first: it builds the DataHelperBase through DataHelperFactory and stores the observer. The typed
 * helpers (ExecuteNonQuery, GetDataTable, GetDataSet) wrap names and arguments in SpInfo or
 * SpInfoCollection and cast what the object-returning methods give back. Each object-returning
 * method traces the request, calls ConnectionStart, forwards to the plug-in and calls
 * ConnectionEnd in a finally block.
 */
using System;
using System.Data;
using Melralia.Common.Util;

namespace Melralia.BravoVex.Erpu.ConnectLib
{
    public class DataHelperManager
    {
        /// <summary>
        /// Stays null until Initialize runs; until then every call below fails with a null
        /// reference inside its try block. Initialize throws when the plug-in file is missing.
        /// </summary>
        private static DataHelperBase _dataHelper;
        
        /// <summary>
        /// DB 처리를 위한 IDataObserver 인터페이스를 멤버
        /// </summary>
        private static IDataObserver _dataObserver;

        /// <summary>
        /// Calling this again replaces the plug-in and observer for every later caller. If
        /// CreateInstance throws, the previous helper stays and the observer is not changed.
        /// </summary>
        public static void Initialize(DataHelperContext context, IDataObserver observer)
        {
            DataHelperFactory dataHelperFactory = new DataHelperFactory();
            _dataHelper = dataHelperFactory.CreateInstance(context);

            // Every forwarding method calls the observer in both try and finally, so a null
            // observer makes each call throw NullReferenceException.
            DataObserver = observer;
        }

        #region ExecuteNonQuery
        public static bool ExecuteNonQuery(string spName, object[] parameters)
        {
            // Goes through Save, using the NonQuery fields of SpInfo. The plug-in must return
            // ResultData here, else the cast throws InvalidCastException.
            ResultData result = (ResultData)Save(new SpInfo() { SpNameNonQuery = spName, SpParamsNonQuery = parameters });
            return result.Result;
        }
        
        public static bool ExecuteNonQuery(string spName, object[] parameters, out object[] outParameters)
        {
            ResultData result = (ResultData)Save(new SpInfo() { SpNameNonQuery = spName, SpParamsNonQuery = parameters });

            // A missing output table, or one with no rows, yields null rather than an empty array.
            if (result.OutParamsSelect == null || result.OutParamsSelect.Rows == null || result.OutParamsSelect.Rows.Count == 0)
                outParameters = null;
            else
            {
                // Output values come from row 0 only. With ColCount 3, outParameters gets columns
                // 0, 1 and 2 of the first row, and any further rows are ignored.
                outParameters = new object[result.OutParamsSelect.ColCount];

                for (int index = 0; index < result.OutParamsSelect.ColCount; index++)
                    outParameters[index] = result.OutParamsSelect[0, index];
            }
            return result.Result;
        }
        #endregion

        #region GetDataTable
        public static DataTable GetDataTable(string query)
        {
            // The query-text overload expects the plug-in to return a DataTable directly. The
            // stored-procedure overload below instead unwraps ResultData.DataValue.
            return (DataTable)FillDataTable(query);
        }
        public static DataTable GetDataTable(string spName, object[] parameters)
        {
            ResultData resultData = (ResultData)FillDataTable(
                new SpInfo() { SpNameSelect = spName, SpParamsSelect = parameters }
                );
            // A null DataValue returns null; any other value that is not a DataTable throws
            // InvalidCastException.
            return (DataTable)resultData.DataValue;
        }
        #endregion

        #region GetDataSet
        public static DataSet GetDataSet(string query)
        {
            return (DataSet)FillDataSet(query);
        }
        public static DataSet GetDataSet(string spName, object[] parameters)
        {
            // Unwraps ResultData.DataValue, as GetDataTable does for a procedure.
            ResultData resultData = (ResultData)FillDataSet(spName, parameters);
            return (DataSet)resultData.DataValue;
        }

        public static DataSet GetDataSet(string[] spNames, object[][] parameters)
        {
            SpInfoCollection spInfoCollection = new SpInfoCollection();

            // Builds one SpInfo per name, taking its arguments from parameters at the same index.
            for (int i = 0; i < spNames.Length; i++)
            {
                SpInfo spInfo = new SpInfo();
                spInfo.SpNameSelect = spNames[i];
                // A null or empty parameters array leaves every SpParamsSelect unset; otherwise
                // the array must be at least as long as spNames. For names {A, B} and parameters
                // {p, null}, A gets p and B gets none.
                if (parameters != null && parameters.Length > 0)
                {
                    if (parameters[i] != null)
                    {
                        spInfo.SpParamsSelect = parameters[i];
                    }
                }
                spInfoCollection.Add(spInfo);
            }

            // All procedures go to the plug-in in one FillDataSet call, under one
            // ConnectionStart/ConnectionEnd pair. The result is cast straight to DataSet, without
            // a ResultData step.
            return (DataSet)FillDataSet(spInfoCollection);
        }

        public static DataSet GetDataSet(SpInfoCollection spInfoCollection)
        {
            return (DataSet)FillDataSet(spInfoCollection);
        }
        #endregion

        #region ExecuteScalar
        public static object ExecuteScalar(string query)
        {
            try
            {
                // The trace is written before ConnectionStart, so it is recorded even when the
                // observer throws.
                DataHelperTrace.Trace(DataHelperTrace.TraceType.QueryString, null, query);

                DataObserver.ConnectionStart();

                return _dataHelper.ExecuteScalar(query);
            }
            catch (Exception exception)
            {
                // Rethrowing with throw exception starts the exception's stack trace here, not
                // inside the plug-in.
                throw exception;
            }
            finally
            {
                // Runs on success and on failure, including when ConnectionStart itself threw.
                DataObserver.ConnectionEnd();
            }

        }
        public static object ExecuteScalar(SpInfo spInfo)
        {
            try
            {
                DataHelperTrace.Trace(DataHelperTrace.TraceType.SpInfo, null, spInfo);

                DataObserver.ConnectionStart();

                return _dataHelper.ExecuteScalar(spInfo);
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                DataObserver.ConnectionEnd();
            }
        }
        #endregion

        #region ExecuteReader
        /// <summary>
        /// ConnectionEnd runs as soon as the plug-in returns, before the caller reads whatever the
        /// returned object holds.
        /// </summary>
        public static object ExecuteDataReader(SpInfo spInfo)
        {
            try
            {
                DataHelperTrace.Trace(DataHelperTrace.TraceType.SpInfo, null, spInfo);

                DataObserver.ConnectionStart();

                return _dataHelper.ExecuteDataReader(spInfo);
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                DataObserver.ConnectionEnd();
            }
        }
        #endregion

        #region ExecSp
        public static object ExecSp(string spName, object[] parameters)
        {
            try
            {
                // Traced as a procedure, with its name and the raw argument array.
                DataHelperTrace.Trace(DataHelperTrace.TraceType.Procedure, spName, parameters);

                DataObserver.ConnectionStart();

                return _dataHelper.ExecSp(spName, parameters);
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                DataObserver.ConnectionEnd();
            }
        }
        #endregion

        #region FillDataTable
        /// <summary>
        /// Called by GetDataTable(string); the result is returned uncast.
        /// </summary>
        public static object FillDataTable(string query)
        {
            try
            {
                DataHelperTrace.Trace(DataHelperTrace.TraceType.QueryString, null, query);

                DataObserver.ConnectionStart();

                return _dataHelper.FillDataTable(query);
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                DataObserver.ConnectionEnd();
            }
        }

        /// <summary>
        /// Called by GetDataTable(spName, parameters), which expects ResultData back.
        /// </summary>
        public static object FillDataTable(SpInfo spInfo)
        {
            try
            {
                DataHelperTrace.Trace(DataHelperTrace.TraceType.SpInfo, null, spInfo);

                DataObserver.ConnectionStart();

                return _dataHelper.FillDataTable(spInfo);
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                DataObserver.ConnectionEnd();
            }
        }
        #endregion

        #region FillDataSet
        public static object FillDataSet(string query)
        {
            try
            {
                DataHelperTrace.Trace(DataHelperTrace.TraceType.QueryString, null, query);

                DataObserver.ConnectionStart();

                return _dataHelper.FillDataSet(query);
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                DataObserver.ConnectionEnd();
            }
        }

        /// <summary>
        /// Called by GetDataSet(spName, parameters), which expects ResultData back.
        /// </summary>
        public static object FillDataSet(string spName, object[] parameters)
        {
            try
            {
                DataHelperTrace.Trace(DataHelperTrace.TraceType.Procedure, spName, parameters);

                DataObserver.ConnectionStart();

                return _dataHelper.FillDataSet(spName, parameters);
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                DataObserver.ConnectionEnd();
            }
        }

        public static object FillDataSet(SpInfoCollection spInfoCollection)
        {
            try
            {
                // The whole collection is traced as one entry rather than one per SpInfo.
                DataHelperTrace.Trace(DataHelperTrace.TraceType.SpInfoCollection, null, spInfoCollection);

                DataObserver.ConnectionStart();

                return _dataHelper.FillDataSet(spInfoCollection);
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                DataObserver.ConnectionEnd();
            }
        }
        #endregion

        #region Save
        /// <summary>
        /// Both ExecuteNonQuery overloads route here, so what this returns decides whether their
        /// ResultData cast succeeds.
        /// </summary>
        public static object Save(SpInfo spInfo)
        {
            try
            {
                DataHelperTrace.Trace(DataHelperTrace.TraceType.SpInfo, null, spInfo);

                DataObserver.ConnectionStart();

                return _dataHelper.Save(spInfo);
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                DataObserver.ConnectionEnd();
            }
        }

        public static object Save(SpInfoCollection spInfoCollection)
        {
            try
            {
                // Traced as a whole collection, and one observer pair covers every SpInfo in it.
                DataHelperTrace.Trace(DataHelperTrace.TraceType.SpInfoCollection, null, spInfoCollection);

                DataObserver.ConnectionStart();

                return _dataHelper.Save(spInfoCollection);
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                DataObserver.ConnectionEnd();
            }
        }
        #endregion

        #region 프로퍼티
        /// <summary>
        /// DB 요청 관련 접근성
        /// </summary>
        private static IDataObserver DataObserver
        {
            // Only Initialize assigns the observer; the forwarding methods read it through this
            // property.
            get { return _dataObserver; }
            set { _dataObserver = value; }
        }
        #endregion
    }
}
