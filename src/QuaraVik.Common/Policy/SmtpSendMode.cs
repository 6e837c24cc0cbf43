/*
 * Lists SMTP delivery modes with fixed numbers. Network is 0, the default value.
 */
namespace QuaraVik.Common.Policy
{
	public enum SmtpSendMode
	{
		Network = 0,
		SpecifiedPickupDirectory = 1,
		IISPickupDirectory = 2,
	}
}
