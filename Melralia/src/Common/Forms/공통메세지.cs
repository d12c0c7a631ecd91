/*
 * Lists common message identifiers whose names spell out the Korean wording;
 * IMainFrame.ShowMessage takes one of them with a params string array.
 */
namespace Melralia.Common.Forms
{
    public enum 공통메세지
    {
        /// <summary>
        /// Values run from zero in declaration order, so inserting a member renumbers every later
        /// one.
        /// </summary>
        _의값이중복되었습니다,
        _이가존재하지않습니다,
        입력형식이올바르지않습니다,
        _은는필수입력항목입니다,
        이미진행중인작업이라_할수없습니다,
        _보다커야합니다,
        시작일자보다종료일자가클수없습니다,
        _은는_보다큽니다,
        _와_은는같을수없습니다,
        자료저장중오류가발생하였습니다,
        작업을정상적으로처리하지못했습니다,
        변경된사항이있습니다저장하시겠습니까,
        자료를삭제하시겠습니까,
        기존에등록된자료가있습니다삭제후다시작업하시겠습니까,
        자료가정상적으로저장되었습니다,
        자료가정상적으로삭제되었습니다,
        조건에해당하는내용이없습니다, 
        _작업을완료하였습니다,
        이미등록된자료가있습니다,
        선택된자료가없습니다,
        등록되지않은자료입니다, 
        변경된내용이없습니다,
        _자료가선택되어있지않습니다,        
        _와_은같아야합니다,
		_은_보다작아야합니다,
		_은_보다작거나같아야합니다, 
		_은_보다커야합니다,
		_은_보다크거나같아야합니다,
		_자료가선택되었습니다
    }
}
