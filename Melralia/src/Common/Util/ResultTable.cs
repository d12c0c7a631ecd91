using System;
using System.Data;

namespace Melralia.Common.Util
{
    /// <summary>
    /// 행과 열 번호로 읽는 결과 테이블 (프로시저의 OUTPUT 파라미터 값)
    /// </summary>
    [Serializable]
    public class ResultTable
    {
        private DataTable _table;

        public ResultTable(DataTable table)
        {
            _table = table;
        }

        public DataRowCollection Rows
        {
            get { return _table.Rows; }
        }

        public int ColCount
        {
            get { return _table.Columns.Count; }
        }

        public object this[int row, int col]
        {
            get { return _table.Rows[row][col]; }
        }
    }
}
