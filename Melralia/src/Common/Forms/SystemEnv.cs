/*
 * Creates one SystemEnv on the first GetInstance call and returns that same object on every later
 * call; unlike DB, it has no reset.
 */
namespace Melralia.Common.Forms
{
    /// <summary>
    /// App.SystemEnv가 돌려주는 단일 인스턴스
    /// </summary>
    public class SystemEnv
    {
        private static SystemEnv _instance;

        private SystemEnv()
        {
        }

        public static SystemEnv GetInstance()
        {
            if (_instance == null)
                _instance = new SystemEnv();
            return _instance;
        }
    }
}
