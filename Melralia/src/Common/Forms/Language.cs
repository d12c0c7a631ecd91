namespace Melralia.Common.Forms
{
    //사용자 언어 구분
    public enum Language
	{
        /// <summary>한국어</summary>
        KR, 
        /// <summary>미국어</summary>
        US,
        /// <summary>일본어</summary>
        JP,
        /// <summary>중국어</summary>
        CH
    }
}
