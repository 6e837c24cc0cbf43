/*
 * Lists the outcome codes that operations return. ServiceResponse.IsValid counts both OK and
 * Success as success and every other code as failure.
 */
namespace QuaraVik.Common
{
    /// <summary>
    /// The outcome codes of the system's operations.
    /// </summary>
    public enum ResponseCode
    {
        OK = 0,
        Success,
        ArgumentInvalid,
        ServerError,
        ExpirationFailed,
        InternalServiceError,
        UnpackingStreamDidNotMatchExpectation,
        ERR_CLI_SignupTokenInvalid,
        ERR_CLI_SignupTokenExpired,
        ERR_SVR_UnknownInternalError,
        ERR_SVR_VerificationTokenWrongType,
        KeyCacheInvalidIDSupplied,
        KeyCacheUnrecognizedKeytype,
        LockedOutAccountUnverified,
        PasswordMatchError,
        DatabaseNotFound,
        NoMatchingTariffRate,
        PolicyNotFound,
        CurrencyNotSupported,
        CouldNotRetrieveTariff,
        /// <summary>
        /// Implicitly numbered one past the member before it, so it is 20. Inserting a member above
        /// it renumbers every later code.
        /// </summary>
        Validation_Failed
    }
}
