using System;

namespace QuaraVik.Common.Policy
{
    /// <summary>
    /// Represents a policy setting and is used to carry the setting between the system backing store and the application.
    /// </summary>
    public class PolicySettingEntity
    {
        /// <summary>
        /// The name of the policy setting.
        /// </summary>
        private string _name;

        /// <summary>
        /// The name of the policy setting.
        /// </summary>
        public string Name
        {
            get { return _name; }
            // Assignment makes no check for null, empty or duplicate names.
            set { _name = value; }
        }

        /// <summary>
        /// The CLR Type name of the policy's value member.
        /// </summary>
        private string _propertyTypeName;

        /// <summary>
        /// The CLR Type name of the policy's value member.
        /// </summary>
        public string PropertyTypeName
        {
            get { return _propertyTypeName; }
            // Any string is accepted, null included, whether or not it names a loadable type.
            set { _propertyTypeName = value; }
        }

        /// <summary>
        /// The value of this policy in the cache.
        /// </summary>
        private string _valueAsString;

        /// <summary>
        /// The value of this policy in the cache.
        /// </summary>
        public string ValueAsString
        {
            get { return _valueAsString; }
            // Stored exactly as given, null or empty included; nothing here converts it or checks
            // it against PropertyTypeName.
            set { _valueAsString = value; }
        }
    }
}
