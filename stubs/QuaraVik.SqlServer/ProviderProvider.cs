// Stand-in for SQL Server: part of the in-memory QuaraVik.SqlServer assembly that replaces the SQL Server data access layer
// here. Its tables are plain public collections that the tests and the example fill; it is not the real database code.

using System;
using System.Collections.Generic;
using System.Linq;
using QuaraVik.Common;
using QuaraVik.Common.DAL;

namespace QuaraVik.SqlServer
{
    /// <summary>
    /// Companies, service providers, service profiles and dated tax rate sets.
    /// </summary>
    public class ProviderProvider : IProviderProvider
    {
        /// <summary>
        /// Static in-memory tables, shared by every ProviderProvider instance, which tests fill in
        /// place of database rows.
        /// </summary>
        public static readonly Dictionary<CompanyIdentifier, Company> Companies = new Dictionary<CompanyIdentifier, Company>();
        public static readonly Dictionary<ProviderIdentifier, ServiceProvider> ServiceProviders = new Dictionary<ProviderIdentifier, ServiceProvider>();
        public static readonly Dictionary<ServiceIdentifier, ServiceProfile> ServiceProfiles = new Dictionary<ServiceIdentifier, ServiceProfile>();
        /// <summary>
        /// A list rather than a dictionary, so one company can hold several dated rate sets; a
        /// lookup takes the first match in insertion order.
        /// </summary>
        public static readonly List<(CompanyIdentifier CompanyID, TaxRateSet RateSet)> TaxRateSets = new List<(CompanyIdentifier, TaxRateSet)>();

        public ServiceResponse GetCompany(CompanyIdentifier companyID, out Company company)
        {
            // An unknown ID gives DatabaseNotFound and leaves the out value at its type's default.
            return Companies.TryGetValue(companyID, out company) ? ServiceResponse.OK : (ServiceResponse)ResponseCode.DatabaseNotFound;
        }

        public ServiceResponse GetServiceProvider(ProviderIdentifier userID, out ServiceProvider serviceProvider)
        {
            return ServiceProviders.TryGetValue(userID, out serviceProvider) ? ServiceResponse.OK : (ServiceResponse)ResponseCode.DatabaseNotFound;
        }

        public ServiceResponse GetServiceProfile(ServiceIdentifier serviceProfileIdentifier, out ServiceProfile serviceProfile)
        {
            return ServiceProfiles.TryGetValue(serviceProfileIdentifier, out serviceProfile) ? ServiceResponse.OK : (ServiceResponse)ResponseCode.DatabaseNotFound;
        }

        public ServiceResponse GetTaxRateSet(CompanyIdentifier companyID, DateTime transactionUtcTime, out TaxRateSet result)
        {
            // The effective time is inclusive and the expiry is exclusive. For example, a set
            // effective at 10:00 and expiring at 12:00 matches transactions at 10:00 and 11:59 but
            // not at 12:00. Overlapping sets resolve to the one added first. DateTime comparison
            // ignores Kind, so stored times and the argument must both be UTC to line up.
            result = TaxRateSets.Where(row => row.CompanyID == companyID && row.RateSet.EffectiveTime <= transactionUtcTime && transactionUtcTime < row.RateSet.ExpiryTime)
                .Select(row => row.RateSet).FirstOrDefault();
            // No covering set gives DatabaseNotFound; Companies is not consulted, so a company
            // missing there is not reported separately.
            return result != null ? ServiceResponse.OK : (ServiceResponse)ResponseCode.DatabaseNotFound;
        }

        /// <summary>
        /// The remaining members throw NotImplementedException in this stub instead of touching the
        /// database, so tests must avoid them.
        /// </summary>
        public ServiceResponse GetProviderContentFlags(ProviderIdentifier providerID, out ProviderContentFlags result) => throw new NotImplementedException();
        public ServiceResponse CreateServiceProvider(ServiceProvider serviceProvider) => throw new NotImplementedException();
        public ServiceResponse UpdateServiceProviderProfile(IServiceProviderProfile profile) => throw new NotImplementedException();
        public ServiceResponse UpdateServiceProviderFlags(ProviderIdentifier providerId, ProviderFlags providerFlags) => throw new NotImplementedException();
        public ServiceResponse CreateCompany(Company company, out CompanyIdentifier newID) => throw new NotImplementedException();
        public ServiceResponse UpdateCompany(Company company) => throw new NotImplementedException();
        public ServiceResponse CreateAddress(CompanyAddress address) => throw new NotImplementedException();
        public ServiceResponse GetAddress(CompanyIdentifier companyID, CompanyAddressType addressType, out CompanyAddress result) => throw new NotImplementedException();
        public ServiceResponse GetAddresses(CompanyIdentifier companyID, out CompanyAddressList result) => throw new NotImplementedException();
        public ServiceResponse CreateTaxRateSet(CompanyIdentifier companyID, TaxRateSet rateSet, out SalesTaxRateSetIdentifier newID) => throw new NotImplementedException();
        public ServiceResponse GetConsumableTaxMap(CompanyIdentifier companyID, out ConsumableRateTypeCollection result) => throw new NotImplementedException();
        public ServiceResponse UpdateConsumableTaxMap(CompanyIdentifier companyID, List<IRateMappedConsumable> map) => throw new NotImplementedException();
        public ServiceResponse RemoveAllSalesTaxRate(CompanyIdentifier companyID) => throw new NotImplementedException();
        public ServiceResponse CreateWorkHistory(ProviderIdentifier userID, WorkHistoryItem workHistory, out WorkHistoryIdentifier newID) => throw new NotImplementedException();
        public ServiceResponse UpdateWorkHistory(WorkHistoryItem workHistory) => throw new NotImplementedException();
        public ServiceResponse DeleteWorkHistory(WorkHistoryIdentifier workHistoryID) => throw new NotImplementedException();
        public ServiceResponse GetWorkHistory(WorkHistoryIdentifier workHistoryID, out WorkHistoryItem workHistory) => throw new NotImplementedException();
        public ServiceResponse GetWorkHistory(ProviderIdentifier userID, out WorkHistoryItemCollection workHistoryCollection) => throw new NotImplementedException();
        public ServiceResponse CreateInternetLink(InternetLink internetLink,out InternetLinkIdentifier newID) => throw new NotImplementedException();
        public ServiceResponse UpdateInternetLink(InternetLink internetLink) => throw new NotImplementedException();
        public ServiceResponse DeleteInternetLink(InternetLinkIdentifier internetLinkIdentifier) => throw new NotImplementedException();
        public ServiceResponse GetInternetLink(InternetLinkIdentifier internetLinkIdentifier, out InternetLink internetLink) => throw new NotImplementedException();
        public ServiceResponse GetInternetLink(ProviderIdentifier providerID, out InternetLinkCollection internetLinkCollection) => throw new NotImplementedException();
        public ServiceResponse CreateServiceProfile(ServiceProfile profile, out ServiceIdentifier newID) => throw new NotImplementedException();
        public ServiceResponse UpdateServiceProfile(ServiceProfile profile) => throw new NotImplementedException();
        public ServiceResponse UpdateServiceProfile_TaxRates(ServiceProfile profile) => throw new NotImplementedException();
        public ServiceResponse DeleteServiceProfile(ServiceIdentifier serviceProfileIdentifier) => throw new NotImplementedException();
        public ServiceResponse GetServiceProfile(ProviderIdentifier providerIdentifier, out ServiceProfileList serviceProfileCollection ) => throw new NotImplementedException();
        public ServiceResponse UpdateServiceProfileResource(ServiceIdentifier serviceProfileIdentifier, ServiceProfileResourceType resourceType, ResourceInstanceIdentifier resourceInstanceID,ResourceInstanceIdentifier previousResourceInstanceID) => throw new NotImplementedException();
        public ServiceResponse UpdateServiceProviderResource(ProviderIdentifier ProviderIdentifier, ResourceInstanceType resourceType, ResourceInstanceIdentifier resourceInstanceID, ResourceInstanceIdentifier previousResourceInstanceID) => throw new NotImplementedException();
        public ServiceResponse AddUserLanguage(ProviderIdentifier userID, UserLanguage language) => throw new NotImplementedException();
        public ServiceResponse DeleteUserLanguage(UserLanguage userLanguage) => throw new NotImplementedException();
        public ServiceResponse GetUserLanguage(ProviderIdentifier providerID, out UserLanguageCollection userLanguage) => throw new NotImplementedException();
        public ServiceResponse CreateQualification(Qualification qualification, out QualificationIdentifier newID) => throw new NotImplementedException();
        public ServiceResponse UpdateQualification(Qualification qualification) => throw new NotImplementedException();
        public ServiceResponse DeleteQualification(QualificationIdentifier qualificationID) => throw new NotImplementedException();
        public ServiceResponse GetQualifications(ProviderIdentifier userID, out QualificationCollection result) => throw new NotImplementedException();
        public ServiceResponse GetQualification(QualificationIdentifier qualificationIdentifier, out Qualification qualification) => throw new NotImplementedException();
        public ServiceResponse CreateCompanyResource(CompanyIdentifier companyID, Guid ownerGuid, Resource resource, out ResourceIdentifier newID) => throw new NotImplementedException();
        public ServiceResponse UpdateCompanyResource(Guid ownerGuid, Resource resource) => throw new NotImplementedException();
        public ServiceResponse DeleteCompanyResource(ResourceIdentifier resourceID) => throw new NotImplementedException();
        public ServiceResponse GetCompanyResources(ProviderIdentifier providerID, out ResourceCollection result) => throw new NotImplementedException();
        public ServiceResponse GetCompanyResource(ResourceIdentifier resourceID, out Resource result) => throw new NotImplementedException();
        public ServiceResponse GetSubjectCategoriesInUse(CompanyIdentifier companyID, out SubjectCategoryIdentifier[] result) => throw new NotImplementedException();
        public ServiceResponse CreateBankAccount(CompanyBankAccount bankAccount, out BankAccountIdentifier bankAccountId) => throw new NotImplementedException();
        public ServiceResponse GetBankAccount(BankAccountIdentifier bankAccountId, out CompanyBankAccount bankAccount) => throw new NotImplementedException();
        public ServiceResponse UpdateBankAccount(CompanyBankAccount bankAccount) => throw new NotImplementedException();
        public ServiceResponse GetBankAccounts(CompanyIdentifier companyID, out CompanyBankAccountList bankAccounts) => throw new NotImplementedException();
        public ServiceResponse CreateServiceFeedback(Feedback feedback) => throw new NotImplementedException();
        public ServiceResponse Search(FeedbackSearchFilter filter, out FeedbackSearchResult result) => throw new NotImplementedException();
        public ServiceResponse GetFeedbackSummary(ProviderIdentifier providerID, SubjectCategoryIdentifier subjectID, out FeedbackSummary result) => throw new NotImplementedException();
        public ServiceResponse GetSelectedProfile(SelectedProfileType profileType, out List<SelectedProfileItem> results) => throw new NotImplementedException();
        public ServiceResponse GetMyProviderList(UserIdentifier applicationUserID, out List<SelectedProfileItem> profiles) => throw new NotImplementedException();
        public ServiceResponse CreateMyProvider(UserIdentifier userID, UserIdentifier providerID, string userDisplayName) => throw new NotImplementedException();
        public ServiceResponse CreateSelectedProfile(SelectedProfileType profileType, SelectedProfileItem selectedProfile) => throw new NotImplementedException();
        public ServiceResponse DeleteSelectedProfile(ServiceIdentifier serviceId, SelectedProfileType profileType) => throw new NotImplementedException();
        public ServiceResponse CreateFreeSession(ServiceIdentifier serviceID, FreeSession freeSession) => throw new NotImplementedException();
        public ServiceResponse GetFreeSession(ServiceIdentifier serviceID, out FreeSession freeSession) => throw new NotImplementedException();
        public ServiceResponse UpdateFreeSession(FreeSession freeSession) => throw new NotImplementedException();
        public ServiceResponse CreateTaxConfirmation(ScheduleItemIdentifier scheduleItemID, ProviderIdentifier providerId) => throw new NotImplementedException();
        public ServiceResponse HasTaxConfirmation(ScheduleItemIdentifier scheduleItemID, out bool result) => throw new NotImplementedException();
    }
}
