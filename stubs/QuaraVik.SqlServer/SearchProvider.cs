// Stand-in for SQL Server: part of the in-memory QuaraVik.SqlServer assembly that replaces the SQL Server data access layer
// here. Its tables are plain public collections that the tests and the example fill; it is not the real database code.

using System;
using System.Collections.Generic;
using QuaraVik.Common;
using QuaraVik.Common.DAL;

namespace QuaraVik.SqlServer
{
    /// <summary>
    /// Search results of service profiles and providers, as one user sees them.
    /// </summary>
    public class SearchProvider : ISearchProvider
    {
        public static readonly Dictionary<(UserIdentifier UserID, ServiceIdentifier ServiceID), ServiceProfileResultItem> ServiceProfileResults = new Dictionary<(UserIdentifier, ServiceIdentifier), ServiceProfileResultItem>();
        public static readonly Dictionary<(UserIdentifier UserID, ProviderIdentifier ProviderID), ServiceProviderResultItem> ServiceProviderResults = new Dictionary<(UserIdentifier, ProviderIdentifier), ServiceProviderResultItem>();

        public ServiceResponse GetSingleResult(UserIdentifier userID,ServiceIdentifier serviceID, out ServiceProfileResultItem result)
        {
            return ServiceProfileResults.TryGetValue((userID, serviceID), out result) ? ServiceResponse.OK : (ServiceResponse)ResponseCode.DatabaseNotFound;
        }

        public ServiceResponse GetSingleResult(UserIdentifier userID,ProviderIdentifier providerID, out ServiceProviderResultItem result)
        {
            return ServiceProviderResults.TryGetValue((userID, providerID), out result) ? ServiceResponse.OK : (ServiceResponse)ResponseCode.DatabaseNotFound;
        }

        public ServiceResponse SearchCompanies(UserIdentifier userID,CompanySearchFilter filter, out CompanySearchResult result) => throw new NotImplementedException();
        public ServiceResponse GetSingleResult(UserIdentifier userID, CompanyIdentifier companyID, out CompanyResultItem result) => throw new NotImplementedException();
        public ServiceResponse SearchServiceProfiles(UserIdentifier userID, ServiceProfileSearchFilter filter, out ServiceProfileSearchResult result) => throw new NotImplementedException();
        public ServiceResponse SearchProviders(UserIdentifier userID,ProviderSearchFilter filter, out ProviderSearchResult result) => throw new NotImplementedException();
        public ServiceResponse ReplicateProvider(IApplicationPerson provider) => throw new NotImplementedException();
        public ServiceResponse ReplicateProviderImage(UserIdentifier userID, ImageStub image, long entityVersion) => throw new NotImplementedException();
        public ServiceResponse LogProviderActivity(UserIdentifier userID) => throw new NotImplementedException();
    }
}
