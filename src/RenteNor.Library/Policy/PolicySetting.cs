/*
 * Defines named policy settings. The untyped base exposes a name and a value type so settings can
 * be handled as a group, and the generic form holds a typed value that starts at its default and
 * reverts to it.
 */
using System;

namespace RenteNor.Library.Policy
{
	public abstract class PolicySetting
	{
		public abstract string Name
		{
			get;
		}

		public abstract Type NativeType
		{
			get;
		}

		internal abstract void TrySetValue(Object value);
	}

	public class PolicySetting<T> : PolicySetting
	{
		private string _name = "";
		private T _value = default(T);
		private T _defaultValue = default(T);
		public PolicySetting(string name, T defaultValue)
		{
			if (name == null) throw new ArgumentNullException("name");
			if (name.Length == 0) throw new ArgumentException("name");

			_name = name;
			_defaultValue = defaultValue;
			_value = defaultValue;
		}

		public override string Name
		{
			get
			{
				return _name;
			}
		}

		public override Type NativeType
		{
			get
			{
				return typeof(T);
			}
		}

		public T DefaultValue
		{
			get
			{
				return _defaultValue;
			}
		}

		public T Value
		{
			get
			{
				return _value;
			}
		}

		/// <summary>
		/// Accepts only an exact type match: null, a derived type or a boxed value of another type,
		/// such as a long 5 for an int setting, resets the value to the default.
		/// </summary>
		internal override void TrySetValue(Object value)
		{
			if (value != null && value.GetType() == typeof(T))
			{
				_value = (T)value;
			}
			else
			{
				_value = _defaultValue;
			}
		}

		/// <summary>
		/// A null setting converts to default(T), not to any configured DefaultValue.
		/// </summary>
		public static implicit operator T(PolicySetting<T> policy)
		{
			if (policy != null) return policy.Value;
			else return default(T);
		}
	}
}
