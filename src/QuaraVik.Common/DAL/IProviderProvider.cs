/*
 * Declares storage for service providers and their data. This covers profile and flags, companies
 * with addresses, tax rate sets and consumable tax maps, work history, internet links, service
 * profiles, languages and qualifications. It also covers company resources, bank accounts,
 * feedback, selected and "my" provider lists, free sessions and tax confirmations. Several groups
 * share one shape: a Create that returns the new identifier through an out parameter, an Update
 * that takes the whole entity, and a Delete by identifier. In those groups, Get is overloaded to
 * return one item by its own identifier, or a collection by provider or company. Some Create
 * methods, such as CreateServiceProvider and CreateAddress, return no identifier.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace QuaraVik.Common.DAL
{
    public interface IProviderProvider
    {
        ServiceResponse GetProviderContentFlags(ProviderIdentifier providerID, out ProviderContentFlags result);

        // provider info
        ServiceResponse CreateServiceProvider(ServiceProvider serviceProvider);
        /// <summary>
        /// The update takes the IServiceProviderProfile interface, so any implementing type can be
        /// passed, not only ServiceProvider.
        /// </summary>
        ServiceResponse UpdateServiceProviderProfile(IServiceProviderProfile profile);
        ServiceResponse GetServiceProvider(ProviderIdentifier userID, out ServiceProvider serviceProvider);
        ServiceResponse UpdateServiceProviderFlags(ProviderIdentifier providerId, ProviderFlags providerFlags);

        // companies
        ServiceResponse CreateCompany(Company company, out CompanyIdentifier newID);
        ServiceResponse GetCompany(CompanyIdentifier companyID, out Company company);
        ServiceResponse UpdateCompany(Company company);

        // addresses
        ServiceResponse CreateAddress(CompanyAddress address);
        ServiceResponse GetAddress(CompanyIdentifier companyID, CompanyAddressType addressType, out CompanyAddress result);
        ServiceResponse GetAddresses(CompanyIdentifier companyID, out CompanyAddressList result);

        // tax
        ServiceResponse CreateTaxRateSet(CompanyIdentifier companyID, TaxRateSet rateSet, out SalesTaxRateSetIdentifier newID);
        /// <summary>
        /// A tax rate set is read by company and a UTC transaction time, not by the
        /// SalesTaxRateSetIdentifier that CreateTaxRateSet returns.
        /// </summary>
        ServiceResponse GetTaxRateSet(CompanyIdentifier companyID, DateTime transactionUtcTime, out TaxRateSet result);
    
        // consumable tax rate maps
        ServiceResponse GetConsumableTaxMap(CompanyIdentifier companyID, out ConsumableRateTypeCollection result);
        /// <summary>
        /// The map is written as a List of IRateMappedConsumable. GetConsumableTaxMap returns it as
        /// a ConsumableRateTypeCollection, so the read and write shapes differ.
        /// </summary>
        ServiceResponse UpdateConsumableTaxMap(CompanyIdentifier companyID, List<IRateMappedConsumable> map);

        /// <summary>
        /// Takes only the company identifier, with no rate set or time.
        /// </summary>
        ServiceResponse RemoveAllSalesTaxRate(CompanyIdentifier companyID);


        // work history
        ServiceResponse CreateWorkHistory(ProviderIdentifier userID, WorkHistoryItem workHistory, out WorkHistoryIdentifier newID);
        ServiceResponse UpdateWorkHistory(WorkHistoryItem workHistory);
        ServiceResponse DeleteWorkHistory(WorkHistoryIdentifier workHistoryID);
        ServiceResponse GetWorkHistory(WorkHistoryIdentifier workHistoryID, out WorkHistoryItem workHistory);
        /// <summary>
        /// The overloads split by identifier type. A WorkHistoryIdentifier yields one item and a
        /// ProviderIdentifier yields a collection. GetInternetLink and GetServiceProfile follow the
        /// same pattern.
        /// </summary>
        ServiceResponse GetWorkHistory(ProviderIdentifier userID, out WorkHistoryItemCollection workHistoryCollection);

        // internet links
        ServiceResponse CreateInternetLink(InternetLink internetLink,out InternetLinkIdentifier newID);
        ServiceResponse UpdateInternetLink(InternetLink internetLink);
        ServiceResponse DeleteInternetLink(InternetLinkIdentifier internetLinkIdentifier);
        ServiceResponse GetInternetLink(InternetLinkIdentifier internetLinkIdentifier, out InternetLink internetLink);
        ServiceResponse GetInternetLink(ProviderIdentifier providerID, out InternetLinkCollection internetLinkCollection);
     
        // service profiles
        ServiceResponse CreateServiceProfile(ServiceProfile profile, out ServiceIdentifier newID);
        ServiceResponse UpdateServiceProfile(ServiceProfile profile);
        ServiceResponse UpdateServiceProfile_TaxRates(ServiceProfile profile);
        ServiceResponse DeleteServiceProfile(ServiceIdentifier serviceProfileIdentifier);
        ServiceResponse GetServiceProfile(ServiceIdentifier serviceProfileIdentifier, out ServiceProfile serviceProfile);
        ServiceResponse GetServiceProfile(ProviderIdentifier providerIdentifier, out ServiceProfileList serviceProfileCollection );
        /// <summary>
        /// Takes both the new and the previous ResourceInstanceIdentifier, so the caller must know
        /// the one currently in place. UpdateServiceProviderResource has the same shape for a
        /// provider.
        /// </summary>
        ServiceResponse UpdateServiceProfileResource(ServiceIdentifier serviceProfileIdentifier, ServiceProfileResourceType resourceType, ResourceInstanceIdentifier resourceInstanceID,ResourceInstanceIdentifier previousResourceInstanceID);

        ServiceResponse UpdateServiceProviderResource(ProviderIdentifier ProviderIdentifier, ResourceInstanceType resourceType, ResourceInstanceIdentifier resourceInstanceID, ResourceInstanceIdentifier previousResourceInstanceID);

        // User languages
        ServiceResponse AddUserLanguage(ProviderIdentifier userID, UserLanguage language);
        /// <summary>
        /// Deletion takes the UserLanguage alone, with no provider identifier, unlike
        /// AddUserLanguage. The value itself therefore has to identify what is deleted.
        /// </summary>
        ServiceResponse DeleteUserLanguage(UserLanguage userLanguage);
        ServiceResponse GetUserLanguage(ProviderIdentifier providerID, out UserLanguageCollection userLanguage);

        // qualifications
        ServiceResponse CreateQualification(Qualification qualification, out QualificationIdentifier newID);
        ServiceResponse UpdateQualification(Qualification qualification);
        ServiceResponse DeleteQualification(QualificationIdentifier qualificationID);
        ServiceResponse GetQualifications(ProviderIdentifier userID, out QualificationCollection result);
        ServiceResponse GetQualification(QualificationIdentifier qualificationIdentifier, out Qualification qualification);

        // resources
        ServiceResponse CreateCompanyResource(CompanyIdentifier companyID, Guid ownerGuid, Resource resource, out ResourceIdentifier newID);
        /// <summary>
        /// Creating and updating a company resource both take an owner Guid besides the Resource.
        /// Delete and the Get methods need only identifiers.
        /// </summary>
        ServiceResponse UpdateCompanyResource(Guid ownerGuid, Resource resource);
        ServiceResponse DeleteCompanyResource(ResourceIdentifier resourceID);
        /// <summary>
        /// Resources are created under a CompanyIdentifier but listed by ProviderIdentifier.
        /// </summary>
        ServiceResponse GetCompanyResources(ProviderIdentifier providerID, out ResourceCollection result);
        ServiceResponse GetCompanyResource(ResourceIdentifier resourceID, out Resource result);

        // subject categories
        ServiceResponse GetSubjectCategoriesInUse(CompanyIdentifier companyID, out SubjectCategoryIdentifier[] result);

        // bank accounts
        ServiceResponse CreateBankAccount(CompanyBankAccount bankAccount, out BankAccountIdentifier bankAccountId);
        ServiceResponse GetBankAccount(BankAccountIdentifier bankAccountId, out CompanyBankAccount bankAccount);
        ServiceResponse UpdateBankAccount(CompanyBankAccount bankAccount);
        /// <summary>
        /// Bank accounts are listed per company, while single reads use the BankAccountIdentifier
        /// returned by CreateBankAccount.
        /// </summary>
        ServiceResponse GetBankAccounts(CompanyIdentifier companyID, out CompanyBankAccountList bankAccounts);

        // feedback
        ServiceResponse CreateServiceFeedback(Feedback feedback);
        ServiceResponse Search(FeedbackSearchFilter filter, out FeedbackSearchResult result);
        /// <summary>
        /// The summary takes both a provider and a subject category.
        /// </summary>
        ServiceResponse GetFeedbackSummary(ProviderIdentifier providerID, SubjectCategoryIdentifier subjectID, out FeedbackSummary result);

        ServiceResponse GetSelectedProfile(SelectedProfileType profileType, out List<SelectedProfileItem> results);

        //My Providers
        ServiceResponse GetMyProviderList(UserIdentifier applicationUserID, out List<SelectedProfileItem> profiles);
        /// <summary>
        /// Takes the provider as a UserIdentifier rather than a ProviderIdentifier, together with a
        /// display name.
        /// </summary>
        ServiceResponse CreateMyProvider(UserIdentifier userID, UserIdentifier providerID, string userDisplayName);

        ServiceResponse CreateSelectedProfile(SelectedProfileType profileType, SelectedProfileItem selectedProfile);
        /// <summary>
        /// Deletion needs both the ServiceIdentifier and the SelectedProfileType.
        /// </summary>
        ServiceResponse DeleteSelectedProfile(ServiceIdentifier serviceId, SelectedProfileType profileType);

        ServiceResponse CreateFreeSession(ServiceIdentifier serviceID, FreeSession freeSession);
        ServiceResponse GetFreeSession(ServiceIdentifier serviceID, out FreeSession freeSession);
        /// <summary>
        /// UpdateFreeSession takes only the FreeSession, while Create and Get also take the
        /// ServiceIdentifier.
        /// </summary>
        ServiceResponse UpdateFreeSession(FreeSession freeSession);

        ServiceResponse CreateTaxConfirmation(ScheduleItemIdentifier scheduleItemID, ProviderIdentifier providerId);
        /// <summary>
        /// Tax confirmation is created per schedule item and provider. The check asks by schedule
        /// item alone and answers through an out bool.
        /// </summary>
        ServiceResponse HasTaxConfirmation(ScheduleItemIdentifier scheduleItemID, out bool result);
    }
}
