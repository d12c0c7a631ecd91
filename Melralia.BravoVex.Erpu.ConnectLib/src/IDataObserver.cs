using System.Data.Common;

namespace Melralia.BravoVex.Erpu.ConnectLib
{
    /// <summary>
    /// DB 접근 유효성 메소드를 가진 인터페이스
    /// 정말 DB에 접근할 수 있는지 유무 판단
    /// </summary>
    public interface IDataObserver
    {
        /// <summary>
        /// DB 접근 관련 메소드 체크
        /// </summary>
        void ConnectionStart();

        /// <summary>
        /// DB 끝 관련 메소드 체크
        /// </summary>
        void ConnectionEnd();
    }
}
