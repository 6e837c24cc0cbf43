/*
 * Lists SMTP authentication modes with fixed numbers. None is 0, the default value.
 */
namespace QuaraVik.Common.Policy
{
	public enum SmtpAuthenticationMode
	{
		None = 0,
		SpecifiedCredentials = 1,
		DefaultCredentials = 2,
	}
}
