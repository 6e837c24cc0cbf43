/*
 * Turns the SMTP settings held in a policy cache into a configuration object that cannot be
 * changed afterwards. Create parses the send mode, copies only the settings that mode uses, and
 * returns the result of ToReadOnly. ToReadOnly wraps the values in a nested subclass whose
 * property setters throw. IsReadOnly tells the two kinds apart, and ToReadOnly uses it to avoid
 * copying an instance that is already locked.
 */
using System;

namespace QuaraVik.Common.Policy
{
	public class SmtpConfig
	{
		/// <summary>
		/// Private, so instances come only from Create or from the nested ReadOnly subclass.
		/// </summary>
		SmtpConfig()
		{
		}

		internal static SmtpConfig Create(PolicyCache policyCache)
		{
			SmtpConfig config = new SmtpConfig();

			SmtpSendMode mode;
			// An unparsable value, including null or empty, falls back to Network rather than
			// failing; this Enum.TryParse overload matches names case-sensitively.
			if (!Enum.TryParse<SmtpSendMode>(policyCache.SmtpSendMode, out mode))
				mode = SmtpSendMode.Network;
			config.SendMode = mode;

			// Settings that belong to other modes keep their defaults: in pickup-directory mode,
			// for example, SmtpHost stays null and SmtpPort stays 0. A mode that matches neither
			// branch gets only SendMode.
			if (mode == SmtpSendMode.Network)
			{
				SmtpAuthenticationMode authMode;
				if (!Enum.TryParse<SmtpAuthenticationMode>(policyCache.SmtpAuthenticationMode, out authMode))
					authMode = SmtpAuthenticationMode.None;
				config.AuthenticationMode = authMode;

				config.SmtpDomain = policyCache.SmtpDomain;
				config.SmtpUsername = policyCache.SmtpUsername;
				config.SmtpPassword = policyCache.SmtpPassword;
				config.SmtpHost = policyCache.SmtpHost;
				config.SmtpPort = policyCache.SmtpPort;
			}
			else if (mode == SmtpSendMode.SpecifiedPickupDirectory)
			{
				config.SmtpPickupDirectory = policyCache.SmtpPickupDirectory;
			}

			return config.ToReadOnly();
		}

		#region Properties
		public virtual SmtpSendMode SendMode { get; set; }
		public virtual string SmtpHost { get; set; }
		public virtual int SmtpPort { get; set; }
		public virtual string SmtpPickupDirectory { get; set; }
		public virtual SmtpAuthenticationMode AuthenticationMode { get; set; }
		public virtual string SmtpDomain { get; set; }
		public virtual string SmtpUsername { get; set; }
		public virtual string SmtpPassword { get; set; }
		public virtual bool IsReadOnly { get { return false; } }
		#endregion

		#region SmtpConfig.ReadOnly class
		private class ReadOnly : SmtpConfig
		{
			/// <summary>
			/// The values go through the base setters because this class's own setters throw. Only
			/// the setters are overridden, so reads still reach the base storage.
			/// </summary>
			public ReadOnly(SmtpConfig item)
			{
				base.SendMode = item.SendMode;
				base.SmtpHost = item.SmtpHost;
				base.SmtpPort = item.SmtpPort;
				base.SmtpPickupDirectory = item.SmtpPickupDirectory;
				base.AuthenticationMode = item.AuthenticationMode;
				base.SmtpDomain = item.SmtpDomain;
				base.SmtpUsername = item.SmtpUsername;
				base.SmtpPassword = item.SmtpPassword;
			}

			public override bool IsReadOnly
			{
				get { return true; }
			}

			#region Overridden Readonly Properties
			public override SmtpSendMode SendMode
			{
				set { throw new InvalidOperationException("The instance is read-only."); }
			}

			public override string SmtpHost
			{
				set { throw new InvalidOperationException("The instance is read-only."); }
			}

			public override int SmtpPort
			{
				set { throw new InvalidOperationException("The instance is read-only."); }
			}

			public override string SmtpPickupDirectory
			{
				set { throw new InvalidOperationException("The instance is read-only."); }
			}

			public override SmtpAuthenticationMode AuthenticationMode
			{
				set { throw new InvalidOperationException("The instance is read-only."); }
			}

			public override string SmtpDomain
			{
				set { throw new InvalidOperationException("The instance is read-only."); }
			}

			public override string SmtpUsername
			{
				set { throw new InvalidOperationException("The instance is read-only."); }
			}

			public override string SmtpPassword
			{
				set { throw new InvalidOperationException("The instance is read-only."); }
			}
			#endregion
		}
		#endregion

		public SmtpConfig ToReadOnly()
		{
			// An instance that is already read-only is returned as it is, so repeated calls do not
			// copy again.
			return this.IsReadOnly ? this : new ReadOnly(this);
		}
	}
}
