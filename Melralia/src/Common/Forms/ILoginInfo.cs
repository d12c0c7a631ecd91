namespace Melralia.Common.Forms
{
    /// <summary>사용자, 회사에 대한 정보</summary>
    public interface ILoginInfo
    {
        /// <summary>사용자 코드</summary>
        string UserID { get; }
        /// <summary>사용자 명</summary>
        string UserName { get; }
        /// <summary>사용자 암호</summary>
        string Password { get; }
        /// <summary>사용자 E-mail</summary>
        string EMail { get; }
        /// <summary>사용자 사번</summary>
        string EmployeeNo { get; }
        /// <summary>사원 명</summary>
        string EmployeeName { get; }
        /// <summary>사용자 주민번호</summary>
        string NoRes { get; }
        /// <summary>회사 코드</summary>
        string CompanyCode { get; }
        /// <summary>회사 명</summary>
        string CompanyName { get; }
        /// <summary>그룹 코드</summary>
        string GroupID { get; }
        /// <summary>그룹 명</summary>
        string GroupName { get; }
        /// <summary>사업장 코드</summary>
        string BizAreaCode { get; }
        /// <summary>사업장 명</summary>
        string BizAreaName { get; }
        /// <summary>사업장 사업자등록번호</summary>
        string NoBizarea { get; }
        /// <summary>코스트센터 코드</summary>
        string CostCenterCode { get; }
        /// <summary>코스트센터 명</summary>
        string CostCenterName { get; }
        /// <summary>부서 코드</summary>
        string DeptCode { get; }
        /// <summary>부서 명</summary>
        string DeptName { get; }
        /// <summary>징수/납부 코드</summary>
        string CdPc { get; }
        /// <summary>징수/납부 명</summary>
        string NmPc { get; }
        /// <summary>직급 코드</summary>
        string CdDutyRank { get; }
        /// <summary>직급 명</summary>
        string NmDutyRank { get; }
        /// <summary>언어</summary>
        string Language { get; }
        /// <summary>통합 전표 여부</summary>
        string StDocuApp { get; }
        /// <summary>조회 가능한 사업장 코드</summary>
        string AuthBizarea { get; }
        /// <summary>조회 가능한 사업장 명</summary>
        string AuthBizareaName { get; }
        /// <summary>조회 가능한 사원 배열</summary>
        string[,] EmployeeArr { get; }
        /// <summary>조회 가능한 사원 개수</summary>
        int EmployeeArrLength { get; }
        /// <summary>조회 가능한 사업장 코드 배열</summary>
        string[,] BizareaArr { get; }
        /// <summary>조회 가능한 사업장 개수</summary>
        int BizareaArrLength { get; }
        /// <summary>조회 가능한 부서 코드</summary>
        string AuthDept { get; }
        /// <summary>조회 가능한 부서 명</summary>
        string AuthDeptName { get; }
        /// <summary>조회 가능한 부서 코드 배열</summary>
        string[,] DeptArr { get; }
        /// <summary>조회 가능한 부서 개수</summary>
        int DeptArrLength { get; }
        /// <summary>조회 가능한 사업장 코드 배열</summary>
        string[,] AuthBizareaArr { get; }
        /// <summary>조회 가능한 사업장 개수</summary>
        int AuthBizareaArrLength { get; }
        /// <summary>조회 가능한 사업장 코드 (in구문 조건 값)</summary>
        string AuthBizareaInCode { get; }
        /// <summary>조회 가능한 부서 코드 배열</summary>
        string[,] AuthDeptArr { get; }
        /// <summary>조회 가능한 부서 개수</summary>
        int AuthDeptArrLength { get; }
        /// <summary>조회 가능한 부서 코드 (in구문 조건 값)</summary>
        string AuthDeptInCode { get; }
        /// <summary>부서범위 확장</summary>
        string YnUnifyOrg { get; }
        /// <summary>LOT사용여부</summary>
        string MngLot { get; }
        /// <summary>공장코드</summary>
        string CdPlant { get; }
        /// <summary>공장명</summary>
        string NmPlant { get; }
        /// <summary>예산조직</summary>
        string CdBudget { get; }
        /// <summary>예산조직명</summary>
        string NmBudget { get; }
        /// <summary>활동원가계산</summary>
        string YnAcctJo { get; }

        /// <summary>현금흐름 사용여부</summary>
        string YnCash { get; }

        string YnBiz { get; }

        /// <summary>증빙전표용 비영리회계전표구분, 회계전표용 증빙유형구분</summary>
        string TpDocuXml { get; }

        string TpNoDocu { get; }

        /// <summary>원천세증빙여부 : 회계전표용 원천세증빙여부</summary>
        string Yn_Evi { get; }

        bool Yn_NTC { get; }

        /// <summary> 영업그룹 코드 </summary>
        string SalesGroupCode { get; }

        /// <summary> 영업그룹 명 </summary>
        string SalesGroupName { get; }

        /// <summary> 구매그룹 코드 </summary>
        string PurchaseGroupCode { get; }

        /// <summary> 구매그룹 명 </summary>
        string PurchaseGroupName { get; }

        /// <summary>사용자 언어설정</summary>
        Language CompanyLanguage { get; }

        /// <summary>자사직원 부서권한 체크</summary>
        bool YnSelfDeptAuth { get; }

        bool YN_DBDirect { get; }

        /// <summary>
        /// 프로젝트 유무
        /// </summary>
        string AuthPJT { get; }
        /// <summary>
        /// 프로젝트명
        /// </summary>
        string AuthPJTName { get; }
        /// <summary>
        /// 프로젝트배열
        /// </summary>
        string[,] AuthPJTArr { get; }
        /// <summary>
        /// 프로젝트 배열개수
        /// </summary>
        int AuthPJTArrLength { get; }
        /// <summary>
        /// 프로젝트 in구문조건 값
        /// </summary>
        string AuthPJTInCode { get; }
    }
}
