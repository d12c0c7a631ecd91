namespace Melralia.Common.Forms
{
    /// <summary>
    /// App.DB가 돌려주는 단일 인스턴스. 접속 문자열이 바뀌면 ReSet으로 버려진다.
    /// </summary>
    public class DB
    {
        private static DB _instance;

        private DB()
        {
        }

        public static DB Getinstance()
        {
            if (_instance == null)
                _instance = new DB();
            return _instance;
        }

        /// <summary>
        /// 다음 Getinstance가 새 인스턴스를 만들도록 현재 인스턴스를 버린다.
        /// </summary>
        public static void ReSet()
        {
            _instance = null;
        }
    }
}
