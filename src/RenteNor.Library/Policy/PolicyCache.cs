/*
 * Keeps named policy settings in a case-insensitive dictionary; derived classes register each
 * setting with its default through Add, then look it up by name through Get.
 */
using System;
using System.Collections.Generic;

namespace RenteNor.Library.Policy
{
	/// <summary>
	/// Represents a cache of modifiable policy values for a policy source.
	/// </summary>
	public abstract class PolicyCache
	{
		#region Fields

		private Dictionary<String, PolicySetting> _lookup;

		#endregion

		#region Constructors

		protected internal PolicyCache(Int32 initialCapacity)
		{
			// Keys compare ignoring case, so "Timeout" and "TIMEOUT" are the same setting.
			_lookup = new Dictionary<String, PolicySetting>(initialCapacity, StringComparer.InvariantCultureIgnoreCase);
		}

		#endregion

		#region Methods

		protected PolicySetting<T> Add<T>(String name, T defaultValue)
		{
			var setting = new PolicySetting<T>(name, defaultValue);
			// A duplicate name, even one differing only in case, makes Dictionary.Add throw
			// ArgumentException.
			_lookup.Add(name, setting);
			return setting;
		}

		protected PolicySetting Get(String name)
		{
			PolicySetting policy;
			// An unknown name leaves policy null, so Get returns null instead of throwing.
			_lookup.TryGetValue(name, out policy);
			return policy;
		}

		#endregion
	}
}
