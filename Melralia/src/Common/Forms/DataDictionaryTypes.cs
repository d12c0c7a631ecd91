/*
 * Data dictionary type codes, numbered implicitly from 0 in declaration order, so inserting
 * members shifts values.
 */
namespace Melralia.Common.Forms
{
	public enum DataDictionaryTypes
	{
		CM,
		MA,
		SA,
		PU,
		AS,
		PR,
		OU,
		QU,
		FI,
		HR,
		CO,
		TR,
		EI,
		TRE,
		SU,
		WF,
		PE,
		TBL,
		WC,
		WS,
		WH,
		WM,
		EC,
		CG,
		CA,
		CS,
		WP,
		WD,
		GA,
		EP,
		SD,
		SE,
		CZ,
		PM
	}
}
