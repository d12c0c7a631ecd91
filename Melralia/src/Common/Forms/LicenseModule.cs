using System;

namespace Melralia.Common.Forms
{
	/// <summary>
	/// 라이센스 모듈
	/// Enum값에 Flag 특성을 사용하면 비트 플래그로 다룬다.
	/// and는 &amp;, or 는 |, not 은 ^를 사용한다.
	/// </summary>
	[Flags()]
	public enum LicenseModule
	{
		/// <summary>없음</summary>
		NONE	= 0,
		/// <summary>재무회계</summary>
		FI		= 1,
		/// <summary>인사정보</summary>
		HR		= 2,
		/// <summary>생산정보</summary>
		PD		= 4,
		/// <summary>하드웨어 + 프로그램 없이 리턴하는 코드</summary>
		CA		= 8,
		/// <summary>모두</summary>
		ALL		= (FI | HR | PD | CA)
	}
}
