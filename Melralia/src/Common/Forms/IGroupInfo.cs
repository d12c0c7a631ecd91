/*
 * Fourteen read-only strings named like the DataDictionaryTypes members from SA through PE,
 * leaving out TRE.
 */
namespace Melralia.Common.Forms
{
	public interface IGroupInfo
	{
		string SA{get;}
		string PU{get;}
		string AS{get;}
		string PR{get;}
		string OU{get;}
		string QU{get;}
		string FI{get;}
		string HR{get;}
		string CO{get;}
		string TR{get;}
		string EI{get;}
		string SU{get;}
		string WF{get;}
		string PE{get;}
	}
}
