/*
 * Data-access contract close to the query and save members of IConnectionProxy, plus settable
 * Language, RemotingURL and PrimaryKey properties; here Save over a collection returns one
 * ResultData, not an array.
 */
using System.Data;
using Melralia.Common.Util;

namespace Melralia.Common.Forms
{
    public interface IERPiURemotingService
    {
        ResultData FillDataTable(SpInfo si);
        ResultData FillDataSet(string spname, object[] obj);
        DataSet FillDataSet(SpInfoCollection sic);
        object ExecuteScalar(SpInfo si);
        DataSet FillDataSet(string query);
        DataTable FillDataTable(string query);
        object ExecuteScalar(string query);
        ResultData Save(SpInfoCollection sic);
        ResultData Save(SpInfo si);
        ResultData ExecSp(string spname, object[] obj);

        string Language { get; set; }
        string RemotingURL { get; set; }
        string PrimaryKey { get; set; }
    }
}
