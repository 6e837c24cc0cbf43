using System;

namespace QuaraVik.Common
{
	public static class LocalisationHelper
	{
		#region Methods

		/// <summary>
		/// Determines whether the [is invariant language] [the specified language].
		/// </summary>
		/// <param name="language">The language.</param>
		/// <returns>
		/// 	<c>true</c> if [is invariant language] [the specified language]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsInvariantLanguage(String language)
		{
			// Null, empty or "en" in any letter case counts as invariant; the true argument makes
			// the comparison ignore case.
			return String.IsNullOrEmpty(language) || String.Compare(language, "en", true) == 0;
		}


		#endregion
	}
}
