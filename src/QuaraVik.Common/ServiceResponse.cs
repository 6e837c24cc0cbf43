using System;

namespace QuaraVik.Common
{
    /// <summary>
    /// Represents the outcome of an operation.
    /// </summary>
    [Serializable]
    public struct ServiceResponse
    {
        ResponseCode _code;

        public ServiceResponse(ResponseCode code)
        {
            _code = code;
        }

        /// <summary>
        /// Represents a successful outcome.
        /// </summary>
        public static readonly ServiceResponse OK = new ServiceResponse(ResponseCode.OK);

        /// <summary>
        /// Gets whether the outcome is a success.
        /// </summary>
        public bool IsValid
        {
            get { return _code == ResponseCode.OK || _code == ResponseCode.Success; }
        }

        public override string ToString()
        {
            return _code.ToString();
        }

        public static implicit operator ServiceResponse(ResponseCode code)
        {
            return new ServiceResponse(code);
        }
    }
}
