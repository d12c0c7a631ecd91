namespace Melralia.Common.Forms
{
	//파라미터가 없는 이벤트들을 처리하기 위한 델리게이트 사용
	public delegate void EmptyHandler();
}
