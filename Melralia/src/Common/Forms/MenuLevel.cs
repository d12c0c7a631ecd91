namespace Melralia.Common.Forms
{
    /// <summary>접근 권한 레벨</summary>
    public enum MenuLevel
	{
        ///<summary>사원레벨</summary>
		EMP,
		/// <summary>기구레벨</summary>
        ORGANIZATION,
		/// <summary>그룹레벨</summary>
        GROUP,
        /// <summary>부서레벨</summary>
        DEPT,
        /// <summary>CC레벨</summary>
        COSTCENTER,
        /// <summary>공장레벨</summary>
        PLANT,
        /// <summary>징수납부레벨</summary>
        PC,
        ///<summary>사업장레벨</summary>
        BIZAREA,
        ///<summary>회사레벨</summary>
        COMPANY,
        /// <summary>설정 없음</summary>
        NONE
    }

    /// <summary>
    /// 메뉴별 접근 권한 레벨
    /// </summary>
    public struct MenuLevelType
    {
        /// <summary>사원레벨</summary>
        public const string EMP = "E";
        ///<summary>기구레벨</summary>
        public const string ORGANIZATION = "O";
        /// <summary>그룹레벨</summary>
        public const string GROUP = "G";
        /// <summary>부서레벨</summary>
        public const string DEPT = "D";
        /// <summary>코스트센터레벨</summary>
        public const string COSTCENTER = "C";
        /// <summary>공장레벨</summary>
        public const string PLANT = "S";
        ///<summary>징수납부레벨</summary>
        public const string PC = "P";
        /// <summary>사업장레벨</summary>
        public const string BIZAREA = "B";
        /// <summary>회사레벨</summary>
        public const string COMPANY = "T";
        /// <summary>키가 없을 경우</summary>
        public const string NONE = "N";
    }
}
