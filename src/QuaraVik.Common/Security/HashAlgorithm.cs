/*
 * Lists hash algorithms. SHA512 is 1, so the default value 0 names no member.
 */
namespace QuaraVik.Common.Security
{
	public enum HashAlgorithm
	{
		SHA512 = 1,
	}
}
