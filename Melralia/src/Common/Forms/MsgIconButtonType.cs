/*
 * Groups codes by leading letter into blocks starting at 1, 11, 21, 31 and 41; IY3 is 4.
 */
namespace Melralia.Common.Forms
{
	public enum MsgIconButtonType
	{
        IK1 = 1,
        IK2,
        IY2,
        IY3,
        EK1 = 11,
        EK2,
        EY2,
        EY3,
        QK1 = 21,
        QK2,
        QY2,
        QY3,
        SK1 = 31,
        SK2,
        SY2,
        SY3,
        WK1 = 41,
        WK2,
        WY2,
        WY3
	}
}
