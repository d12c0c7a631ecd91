using System;
using System.Data;
using System.Data.OracleClient;

namespace Melralia
{
	/// <summary>
	/// SP Parameter 정보를 저장하는 객체.
	/// 파라메터 명, Data Type, 방향성, 크기, 자릿수
	/// </summary>
	class ParameterInfo
	{
		public string ParameterName; // 파라메터 명
        public SqlDbType SqlDataType; // SQL Parameter Type
        public OracleType OraDataType;  // Oracle Parameter Type
        public ParameterDirection Direction; // Parameter 방향성
		public int Size; // Parmeter 크기
        /// <summary>
        /// Precision and Scale are bytes, so each ranges 0 to 255.
        /// </summary>
        public byte Precision; // Parameter 전체 자릿수
        public byte Scale; // Parameter 소수점 이하 자릿수
	}
}
