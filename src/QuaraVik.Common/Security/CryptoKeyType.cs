namespace QuaraVik.Common.Security
{
	// The following values must match dbo.ceGetSecurityKeyBytes
	public enum CryptoKeyType
	{
		/// <summary>
		/// Numbering starts at 1, so default(CryptoKeyType), which is 0, names no member.
		/// </summary>
		VerificationToken = 1, 
	}
}
