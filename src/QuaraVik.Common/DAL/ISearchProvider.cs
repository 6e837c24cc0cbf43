/*
 * Declares search over companies, service profiles and providers, each with a single-result
 * lookup. It also declares replication of provider data and images, and activity logging. Each
 * search and lookup takes the requesting UserIdentifier.
 */
namespace QuaraVik.Common.DAL
{
    public interface ISearchProvider
    {
        // company
        ServiceResponse SearchCompanies(UserIdentifier userID,CompanySearchFilter filter, out CompanySearchResult result);
        ServiceResponse GetSingleResult(UserIdentifier userID, CompanyIdentifier companyID, out CompanyResultItem result);

        //service
        ServiceResponse SearchServiceProfiles(UserIdentifier userID, ServiceProfileSearchFilter filter, out ServiceProfileSearchResult result);
        ServiceResponse GetSingleResult(UserIdentifier userID,ServiceIdentifier serviceID, out ServiceProfileResultItem result);

        //provider
        ServiceResponse SearchProviders(UserIdentifier userID,ProviderSearchFilter filter, out ProviderSearchResult result);
        /// <summary>
        /// The three GetSingleResult overloads differ only in the identifier type, so the compiler
        /// chooses by the static type of the second argument.
        /// </summary>
        ServiceResponse GetSingleResult(UserIdentifier userID,ProviderIdentifier providerID,  out ServiceProviderResultItem result);

        //replication
        ServiceResponse ReplicateProvider(IApplicationPerson provider);

        /// <summary>
        /// The version is passed as a plain long rather than an EntityVersion.
        /// </summary>
        ServiceResponse ReplicateProviderImage(UserIdentifier userID, ImageStub image, long entityVersion);

        //Logging
        ServiceResponse LogProviderActivity(UserIdentifier userID);
    }
}
