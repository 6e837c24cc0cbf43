namespace QuaraVik.Common.Security
{
	// The following values must match a value in dbo.ceSymmetricCryptoAlgorithms
	// and have a matching case in ApplicationCrypto
	public enum SymmetricEncryptionAlgorithm
	{
		/// <summary>
		/// Numbering starts at 1, so an unassigned value of 0 is not AES256 and matches no member.
		/// </summary>
		AES256 = 1,
	}
}
