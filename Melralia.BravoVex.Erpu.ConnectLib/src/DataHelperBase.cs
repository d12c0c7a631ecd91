/*
 * Defines the operations a database plug-in must supply. DataHelperManager holds one subclass
 * instance, built by DataHelperFactory, and forwards every static call to it. All members return
 * object, so the concrete type returned is an agreement with the manager, which casts it
 * differently per overload.
 */
using System.Data.Common;
using Melralia.Common.Util;

namespace Melralia.BravoVex.Erpu.ConnectLib
{
    public abstract class DataHelperBase
    {
        #region ExecuteScalar
        public abstract object ExecuteScalar(string cmdText);
        public abstract object ExecuteScalar(SpInfo spInfo);
        #endregion

        #region ExecuteReader
        public abstract object ExecuteDataReader(SpInfo spInfo);
        #endregion

        #region ExecSp
        public abstract object ExecSp(string spName, object[] parameters);
        #endregion

        #region FillDataTable
        public abstract object FillDataTable(string cmdText);

        public abstract object FillDataTable(SpInfo spInfo);
        #endregion

        #region FillDataSet
        public abstract object FillDataSet(string cmdText);
        public abstract object FillDataSet(string spName, object[] parameters);

        public abstract object FillDataSet(SpInfoCollection spInfoCollection);
        #endregion

        #region Save
        /// <summary>
        /// ExecuteNonQuery casts the result of Save(SpInfo) to ResultData, so a plug-in must return
        /// that type here.
        /// </summary>
        public abstract object Save(SpInfo spInfo);
        public abstract object Save(SpInfoCollection spInfoCollection);
        #endregion
    }
}
