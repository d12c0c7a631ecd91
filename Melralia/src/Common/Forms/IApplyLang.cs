/*
 * One-method contract with no arguments or result; implementers define what ApplyLang applies.
 */
namespace Melralia.Common.Forms
{
	public interface IApplyLang
	{
        void ApplyLang();
	}
}
