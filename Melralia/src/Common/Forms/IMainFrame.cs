using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Melralia.Common.Util;

namespace Melralia.Common.Forms
{


    /// <summary>메인 창 인터페이스</summary>
    public interface IMainFrame
    {
        /// <summary>
        /// Switches the active company, group and user for the session; every value read later
        /// through LoginInfo may change after this call.
        /// </summary>
        void ChangeUseInfo(string company, string group, string user);
        /// <summary>Grid 체크</summary>
        /// <param name="flex">C1SuperGrid(Fleixgrid)</param>
        bool VerifyGrid(Control flex);

        /// <summary>선언적 데이터 바인딩 사용</summary>
        void InitDD(Control container);

        /// <summary>최근 이력사항 보기</summary>
        void ShowHistoryDialog(string pageID, string pageName);

        /// <summary>데이터베이스 타입 정보</summary>
        EnumDbType DatabaseType { get; }

        /// <summary>
        /// Settable so that shutdown code can raise it and pages can check it before starting work
        /// that would outlive the window.
        /// </summary>
        bool IsClosing { get; set; }

        /// <summary>메뉴바, 툴바, 상태바 감추기</summary>
        void MenubarHide();

        /// <summary>메뉴바, 툴바, 상태바 보이기</summary>
        void MenubarShow();

        /// <summary>도움말</summary>
        void NavigateWebPage(string url, bool activate);

        /// <summary>도움말</summary>
        void ShowHelp();

        /// <summary>보안키 사용 유무</summary>
        bool UseLicense { get; }
        /// <summary>보안키</summary>
        ILicenseInfo LicenseInfo { get; }
        /// <summary>서버키</summary>
        string ServerKey { get; }
        /// <summary>공통 서버키</summary>
        string ServerKeyCommon { get; }
        /// <summary>연결 Url 주소</summary>
        string HostURL { get; }
        /// <summary>웹서버 Url 주소</summary>
        string WebServerURL { get; }
        /// <summary>서버 비즈니스 로직 dll 디렉토리</summary>
        string HostBizLogicDir { get; }
        /// <summary>현재 열려진 화면 명</summary>
        string CurrentPageID { get; }
        /// <summary>
        /// Display name of the page whose ID is CurrentPageID; read both together so they describe
        /// the same page.
        /// </summary>
        string CurrentPageName { get; }
        /// <summary>
        /// Returned as a string, not as IGrant; its format is whatever the implementation stores
        /// for the current page.
        /// </summary>
        string CurrentGrantMenu { get; }
        /// <summary>
        /// Session data for the current user and company; the same values apply to every page
        /// opened by this frame.
        /// </summary>
        ILoginInfo LoginInfo { get; }
        /// <summary>
        /// Group-level counterpart of LoginInfo, read through this frame.
        /// </summary>
        IGroupInfo GroupInfo { get; }
        /// <summary>폰트 사용시 동적으로 설정하여 사용함</summary>
        Font GetFont { get; }
        /// <summary>현재 선택되어진 모듈</summary>
        string CurrentModule { get; }

        /// <summary>툴바 상태변경</summary>
        void SetToolBarButtonState(string toolBarID, bool enabled);
        /// <summary>상태바 문구</summary>
        void SetStatusBarMessage(string message);
        /// <summary>
        /// Takes both the maximum and the current value on every call, so a caller can change the
        /// range while it reports progress.
        /// </summary>
        void SetProgressBarValue(int progressMax, int progressValue);

        /// <summary>
        /// hook을 이용한 화면 호출 여부
        /// </summary>
        bool IsExistPage(string pageID, bool activate);

        /// <summary>
        /// 화면 로딩-hook
        /// </summary>
        bool LoadPageFrom(string pageID, string pageName, IGrant grant, object[] args);

        /// <summary>
        /// Same as the four-argument overload, but with no IGrant argument.
        /// </summary>
        bool LoadPageFrom(string pageID, string pageName, object[] args);

        /// <summary>
        /// Overload taking only the page ID; the page name and grant are not supplied by the
        /// caller.
        /// </summary>
        bool LoadPageFrom(string pageID, object[] args);

        /// <summary>
        /// 다른 화면 메소드 호출
        /// </summary>
        bool CallOtherPageMethod(PageCallArgs args);

        /// <summary>
        /// 다른 화면 메소드 호출
        /// </summary>
        bool CallOtherPageMethod(string pageID, string pageName, string fileName, IGrant grant, PageEventArgs args);

        /// <summary>
        /// Like the overload above, but without a file name.
        /// </summary>
        bool CallOtherPageMethod(string pageID, string pageName, IGrant grant, PageEventArgs args);

        /// <summary>
        /// 다른 화면 메소드 호출
        /// </summary>
        bool CallOtherPageMethod(string pageID, string pageName, IGrant grant, object[] args);

        /// <summary>
        /// Passes plain object arguments instead of PageEventArgs, and no grant.
        /// </summary>
        bool CallOtherPageMethod(string pageID, string pageName, object[] args);

        /// <summary>
        /// Shortest form: only the page ID and its arguments are passed.
        /// </summary>
        bool CallOtherPageMethod(string pageID, object[] args);

        /// <summary>화면 종료</summary>
        bool UnLoadPage(string pageID, bool notifyCloseEvent);

        /// <summary>도움말 화면</summary>
        object LoadHelpWindow(string name, object[] args);

        /// <summary>
        /// 원격 메서드 호출
        /// </summary>
        /// <param name="assemblyFile">원격 메서드가 포함된 비즈니스 어셈블리명</param>
        /// <param name="classType">원격 메서드가 포함된 비즈니스 클래스명</param>
        /// <param name="objectUri">원격 메서드가 포함된 비즈니스 클래스명</param>
        /// <param name="methodName">원격 메서드명</param>
        /// <param name="args">원격 메서드 인자</param>
        /// <returns>원격 메서드 결과</returns>
        object InvokeRemoteMethod(string assemblyFile, string classType, string objectUri, string methodName, object[] args);

        /// <summary>
        /// 원격 메서드 호출(전역 Transaction 사용)
        /// </summary>
        /// <param name="objectUri">원격 메서드가 포함된 비즈니스 클래스명(Shared 타입을 사용한 객체명)</param>
        /// <param name="methodName">원격 메서드명</param>
        /// <param name="args">원격 메서드 인자</param>
        /// <returns>원격 메서드 결과</returns>
        object InvokeRemote_TX(string objectUri, string methodName, object[] args);

        /// <summary>
        /// 원격 메서드 호출(전역 Transaction 사용 안함)
        /// </summary>
        /// <param name="objectUri">원격 메서드가 포함된 비즈니스 클래스명(Shared 타입을 사용한 객체명)</param>
        /// <param name="methodName">원격 메서드명</param>
        /// <param name="args">원격 메서드 인자</param>
        /// <returns>원격 메서드 결과</returns>
        object InvokeRemote_NTX(string objectUri, string methodName, object[] args);

        /// <summary>
        /// 비동기 원격 메서드 호출(결과는 이벤트핸들러로 돌려받음)
        /// </summary>
        /// <param name="assemblyFile">원격 메서드가 포함된 비즈니스 어셈블리명</param>
        /// <param name="classType">원격 메서드가 포함된 비즈니스 클래스명</param>
        /// <param name="objectUri">원격 메서드가 포함된 비즈니스 클래스명</param>
        /// <param name="methodName">원격 메서드명</param>
        /// <param name="args">원격 메서드 인자</param>
        /// <param name="handler">결과를 받을 사용자 이벤트 핸들러</param>
        void InvokeRemoteMethod(string assemblyFile, string classType, string objectUri, string methodName, object[] args, InvokeEventHandler handler);

        /// <summary>DataReader(SP) 실행</summary>
        object ExecuteDataReader(SpInfo spinfo);

        /// <summary>ExecuteScalar(SP) 실행</summary>
        object ExecuteScalar(SpInfo spinfo);

        /// <summary>
        /// SpInfoCollection을 이용한, 단일/다중 결과Set 조회
        /// </summary>
        object FillDataSet(SpInfoCollection spCollection);

        /// <summary>
        /// Runs a named stored procedure with positional parameters; order the values to match the
        /// procedure's parameter list.
        /// </summary>
        object FillDataSet(string spname, object[] parameters);

        /// <summary>
        /// SpInfo를 이용한 단일 DataTable 반환
        /// </summary>
        object FillDataTable(SpInfo spinfo);

        /// <summary>
        /// SpInfoCollection을 이용한 Save in Transaction
        /// </summary>
        object Save(SpInfoCollection spCollection);

        /// <summary>
        /// Single-procedure form of Save(SpInfoCollection).
        /// </summary>
        object Save(SpInfo spinfo);

        ///<summary>
        ///INPARAM SP 실행
        ///</summary> 
        object ExecSp(string spname, object[] parameters);

        /// <summary>QUERY 실행</summary>
        object Invoke(string[] sQuerys);

        /// <summary>
        /// 주어진 Query문을 컨넥션에 대해 실행한다.
        /// (리턴값: DataSet)
        /// </summary>
        object Invoke(string sQuery);

        /// <summary>
        /// 프로시저를 호출한다. coFrameWork.Invoke(ProcedureName, Parameters)를 수행
        /// </summary>
        object Invoke(string sProcedureName, object[] oParam);

        /// <summary>복수의 프로시저를 호출한다.</summary>
        object Invoke(string[] sProcedureNames, object[] oParams);

        /// <summary>
        /// 원격 메서드 호출(전역 Transaction 사용 안함)
        /// </summary>
        /// <param name="methodName">원격 메서드명</param>
        /// <param name="param">원격 메서드 인자</param>
        /// <returns>원격 메서드 결과</returns>
        object Invoke(string assemblyName, string classType, string methodName, object[] param);

        /// <summary>
        /// 파일 다운로드
        /// </summary>
        /// <param name="sSaveDir">저장할 폴더</param>
        /// <param name="remoteFileName">원격 파일명</param>
        /// <param name="localSaveFileName">로컬에 저장할 파일명(사용자 지정)</param>
        bool DownloadFile(string sSaveDir, string remoteFileName, string localSaveFileName);

        /// <summary>
        /// 파일 다운로드
        /// </summary>
        /// <param name="sSaveDir">저장할 폴더</param>
        /// <param name="remoteFileName">원격 파일명</param>
        bool DownloadFile(string sSaveDir, string remoteFileName);

        /// <summary>
        /// 서버 측 파일 이름을 바꾼다.
        /// </summary>
        void RenameFile(string remoteFileName, string renameFileName);

        /// <summary>
        /// 서버 측 파일 삭제
        /// </summary>
        void DeleteFile(string remoteFileName);

        /// <summary>
        /// 서버 측 파일 복사
        /// </summary>
        void CopyFile(string sourceFileName, string destFileName, bool overwrite);

        /// <summary>
        /// 파일 다운로드/업로드 중에 호출되는 이벤트
        /// </summary>
        event System.ComponentModel.ProgressChangedEventHandler FileDataProgressChanged;

        /// <summary>
        /// 파일 다운로드/업로드 Complete 이벤트
        /// </summary>
        event System.ComponentModel.RunWorkerCompletedEventHandler FileDataProgressCompleted;

        /// <summary>
        /// 서버 디렉토리의 파일리스트를 조회
        /// </summary>
        string[] GetFileList(string searchPath);

        /// <summary>
        /// 서버 측 파일 사이즈를 리턴
        /// </summary>
        long GetFileSize(string filename);

        /// <summary>
        /// 서버에있는 파일의 존재 여부를 조회
        /// </summary>
        bool IsExistFile(string filename);

        /// <summary>
        /// 파일 dowwnload/upload 중지/재생
        /// </summary>
        void StopFile();

        /// <summary>
        /// 파일 업로드
        /// </summary>
        /// <param name="fulllPathLocalFileName">로컬 파일 풀패스</param>
        /// <param name="remoteSaveFileName">원격 저장될 파일명</param>
        bool UploadFile(string fulllPathLocalFileName, string remoteSaveFileName);
        /// <summary>
        /// 파일 업로드
        /// </summary>
        /// <param name="fulllPathLocalFileName">로컬 파일 풀패스</param>
        bool UploadFile(string fulllPathLocalFileName);

        /// <summary>
        /// 주어진 Query문을 컨넥션에 대해 실행한다.
        /// </summary>
        /// <param name="query">수행할 쿼리문</param>
        object ExecuteScalar(string query);


        /// <summary>
        /// 주어진 Query문을 컨넥션에 대해 실행한다.
        /// (리턴값: DataSet)
        /// </summary>
        DataSet FillDataSet(string query);

        /// <summary>
        /// 주어진 Query문을 컨넥션에 대해 실행한다.
        /// (리턴값: DataTable)
        /// </summary>
        DataTable FillDataTable(string query);

        /// <summary>데이타 딕션너리 문구 가져오기</summary>
        string DD(string ddKey);

        /// <summary>데이타 딕션너리 문구 가져오기</summary>
        /// <remarks>대신 DD(string) 을 사용하세요.</remarks>
        [Obsolete("대신 DD(string) 을 사용하세요.")]
        string GetDataDictionaryItem(string ddKey);

        /// <summary>데이타 딕션너리 문구 가져오기</summary>
        /// <remarks>대신 DD(string) 을 사용하세요.</remarks>
        [Obsolete("대신 DD(string) 을 사용하세요.")]
        string GetDataDictionaryItem(string module, string ddKey);

        /// <summary>데이타 딕션너리 문구 가져오기</summary>
        /// <remarks>대신 DD(string) 을 사용하세요.</remarks>
        [Obsolete("대신 DD(string) 을 사용하세요.")]
        string GetDataDictionaryItem(DataDictionaryTypes dicType, string ddKey);

        /// <summary>메세지 딕션너리 문구 가져오기</summary>
        string GetMessageDictionaryItem(string name);

        /// <summary>메세지 딕션너리 문구 가져오기</summary>
        string GetMessageDictionaryItem(string name, object replace);

        /// <summary>메세지 딕션너리 문구 가져오기</summary>
        string GetMessageDictionaryItem(string name, object[] replace);

        /// <summary>메세지 딕션너리 존재여부</summary>
        bool Contains_MessageDictionaryItem(string name);
        /// <summary>메세지 딕션너리 존재여부</summary>
        bool Contains_MessageDictionaryItem(string name, object replace);

        /// <summary>메세지 딕션너리 존재여부</summary>
        bool Contains_MessageDictionaryItem(string name, object[] replace);

        /// <summary>상태바 메세지 보여주기</summary>
        void ShowStatusBarMessage(int messageType, string message);

        /// <summary>상태바 메세지 보여주기</summary>
        void MsgStart(string msgID);

        /// <summary>상태바 메세지 보여주기</summary>
        void MsgStart(string msgID, string replace);

        /// <summary>상태바 메세지 보여주기</summary>
        void MsgStart(string msgID, Cursor cursor);

        /// <summary>상태바 메세지 보여주기</summary>
        void MsgStart(string msgID, string replace, Cursor cursor);

        /// <summary>상태바 메세지 보여주기</summary>
        void MsgEnd(string msgID);

        /// <summary>상태바 메세지 보여주기</summary>
        void MsgEnd(string msgID, string replace);

        /// <summary>상태바 메세지 보여주기</summary>
        void MsgEnd(Exception ex);

        /// <summary>
        /// ex is typed object, so callers can pass any exception or error value without casting.
        /// </summary>
        void ShowErrorMessage(object ex, string pageTitle);

        /// <summary>
        /// customCode is passed to the message lookup together with the error.
        /// </summary>
        void ShowErrorMessage(object ex, string pageTitle, string customCode);

        /// <summary>
        /// nullName and primaryKeyName name the fields to show in the message.
        /// </summary>
        void ShowErrorMessage(object ex, string pageTitle, string nullName, string primaryKeyName);

        /// <summary>
        /// Adds customName to the field names of the four-argument overload.
        /// </summary>
        void ShowErrorMessage(object ex, string pageTitle, string nullName, string primaryKeyName, string customName);

        /// <summary>
        /// Typed overload for coDbException; a coDbException passed as object still resolves to the
        /// object overloads at compile time.
        /// </summary>
        void ShowErrorMessage(coDbException ex, string pageTitle, string customName);

        /// <summary>
        /// Typed object, so any grid control can be passed.
        /// </summary>
        void SetUserGrid(object grid);

        /// <summary>
        /// Registers the help window control with the frame.
        /// </summary>
        void SetUserControl(object helpWindows);

        #region 날짜/시간 얻어오는 것
        /// <summary>
        /// 현재 일자 구하기
        /// </summary>
        DateTime GetDateTimeToday();

        /// <summary>
        /// 해당 월의 첫 번째 일자 구하기
        /// </summary>
        DateTime GetDateTimeFirstMonth { get; }

        /// <summary>
        /// 현재 일자를 구함
        /// </summary>
        string GetStringToday { get; }

        /// <summary>
        /// 월 첫날 일자를 구함
        /// </summary>
        string GetStringFirstDayInMonth { get; }

        /// <summary>
        /// 현재 일자와 시간을 구한다.
        /// </summary>
        string GetStringDetailToday { get; }

        /// <summary>
        /// 현재 년월을 구한다.
        /// </summary>
        string GetStringYearMonth { get; }
        #endregion

        #region 포맷 관련
        /// <summary>포맷존재 유무</summary>
        bool Contains_FormatItem(DataDictionaryTypes type, FormatTpType formatTp, FormatFgType formatFg);

        /// <summary>포맷정보</summary>
        FormatItem GetFormatItem(DataDictionaryTypes type, FormatTpType formatTp, FormatFgType formatFg);

        /// <summary>포맷정보</summary>
        string GetFormatDescription(DataDictionaryTypes type, FormatTpType formatTp, FormatFgType formatFg);

        /// <summary>포맷정보</summary>
        FormatFgUpdownType GetFormatUpDownType(DataDictionaryTypes type, FormatTpType formatTp, FormatFgType formatFg);

        /// <summary>포맷정보</summary>
        decimal GetFormatSize(DataDictionaryTypes type, FormatTpType formatTp, FormatFgType formatFg);

        /// <summary>
        /// 포맷 코드에 따른 포맷 설정
        /// </summary>
        string SetFormat(object gridColumn, DataDictionaryTypes type, FormatTpType tpType, FormatFgType fgType);
        #endregion

        #region 메세지 관련
        /// <summary>한글 메세지 Box</summary>
        void ShowMessageKor(string message);

        /// <summary>영어 메세지 Box</summary>
        DialogResult ShowMessageBox(int messageType, string message);

        /// <summary>영어 메세지 Box(데이터사전 사용)</summary>
        DialogResult ShowMessage(string code);

        /// <summary>
        /// replace is passed to the message lookup along with code.
        /// </summary>
        DialogResult ShowMessage(string code, object replace);

        /// <summary>
        /// Array form of replace for messages that take several values.
        /// </summary>
        DialogResult ShowMessage(string code, object[] replace);

        /// <summary>
        /// The string selects the icon and buttons; MsgIconButtonType names the set of
        /// combinations.
        /// </summary>
        DialogResult ShowMessage(string code, string conbuttontype);

        /// <summary>
        /// paras are passed along with the fixed message from 공통메세지, in the order the message
        /// expects them.
        /// </summary>
        DialogResult ShowMessage(공통메세지 msg, params string[] paras);

        /// <summary>
        /// Combines a single replace value with an icon and button choice.
        /// </summary>
        DialogResult ShowMessage(string code, object replace, string iconbuttontype);

        /// <summary>
        /// Array replace values with an icon and button choice.
        /// </summary>
        DialogResult ShowMessage(string code, object[] replace, string iconbuttontype);

        /// <summary>
        /// 상세 메세지
        /// </summary>
        DialogResult ShowDetailMessage(string code, string detail);

        /// <summary>
        /// 상세 메세지(replace 필요할 경우)
        /// </summary>
        DialogResult ShowDetailMessage(string code, object replace, string detail);

        /// <summary>
        /// Detail message with one replace value and an icon and button choice.
        /// </summary>
        DialogResult ShowDetailMessage(string code, object replace, string detail, string iconbuttontype);

        /// <summary>
        /// Detail message with several replace values.
        /// </summary>
        DialogResult ShowDetailMessage(string code, object[] replace, string detail);

        /// <summary>
        /// Detail message with several replace values and an icon and button choice.
        /// </summary>
        DialogResult ShowDetailMessage(string code, object[] replace, string detail, string iconbuttontype);

        /// <summary>
        /// Returns void, not DialogResult, so the caller gets no button choice back; CloseMessage2
        /// closes what this shows.
        /// </summary>
        void ShowMessage2(string code, object replace);

        /// <summary>
        /// Array form of ShowMessage2; pair it with CloseMessage2.
        /// </summary>
        void ShowMessage2(string code, object[] replace);

        /// <summary>
        /// Closes the message opened by ShowMessage2.
        /// </summary>
        void CloseMessage2();
        #endregion

        #region 도움창
        /// <summary>도움창 (비동기방식)</summary>
        object ShowHelp(object helpParam);

        /// <summary>도움창 (동기방식)</summary>
        object CodeSearch(object helpParam);

        #endregion
        /// <summary>
        /// Each code passed is one lookup; the result is a DataSet, while GetComboDataCombine
        /// returns one combined DataTable.
        /// </summary>
        DataSet GetComboData(params string[] code);

        /// <summary>
        /// 개별 DataTable을 Combine한 DataTable을 반환한다.
        /// </summary>
        DataTable GetComboDataCombine(params string[] code);



        /// <summary> 전표번호/english No 채번 </summary>
        object GetSeq(string CD_COMPANY, string CD_MODULE, string CD_CLASS);

        /// <summary> 전표번호/english No 채번 </summary>
        object GetSeq(string CD_COMPANY, string CD_MODULE, string CD_CLASS, string DOCU_YM);

        /// <summary> 전표번호/english No 채번 </summary>
        object GetSeq(string CD_COMPANY, string CD_MODULE, string CD_CLASS, string DOCU_YM, int count);

        /// <summary> 전표번호/english No 배열채번 </summary>
        object GetSeq(string CD_COMPANY, string CD_MODULE, string CD_CLASS, string[] DOCU_YM);

        /// <summary> 전표번호/english No 배열채번 </summary>
        object GetSeq(string CD_COMPANY, string CD_MODULE, string[] CD_CLASS, string[] DOCU_YM);

        /// <summary> 전표번호/english No 배열채번 </summary>
        object GetSeq(string CD_COMPANY, string[] CD_MODULE, string[] CD_CLASS, string[] DOCU_YM);
    }
}
