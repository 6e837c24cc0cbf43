// Stand-in for SQL Server: part of the in-memory QuaraVik.SqlServer assembly that replaces the SQL Server data access layer
// here. Its tables are plain public collections that the tests and the example fill; it is not the real database code.

using System;
using System.Collections.Generic;
using QuaraVik.Common;
using QuaraVik.Common.DAL;

namespace QuaraVik.SqlServer
{
    /// <summary>
    /// Application users, by identifier.
    /// </summary>
    public class UserProvider : IUserProvider
    {
        public static readonly Dictionary<UserIdentifier, ApplicationUser> ApplicationUsers = new Dictionary<UserIdentifier, ApplicationUser>();

        public ServiceResponse GetApplicationUser(UserIdentifier userID, out ApplicationUser applicationUser)
        {
            return ApplicationUsers.TryGetValue(userID, out applicationUser) ? ServiceResponse.OK : (ServiceResponse)ResponseCode.DatabaseNotFound;
        }

        /// <summary>
        /// CreateUser and every member after it throw NotImplementedException in this stub, so
        /// GetApplicationUser is the only call that works; the SQL Server layer would run these
        /// against the database.
        /// </summary>
        public ServiceResponse CreateUser(ApplicationPrincipal principal, ApplicationUser user) => throw new NotImplementedException();
        public ServiceResponse GetPrincipalByUsername(string username, out ApplicationPrincipal principal) => throw new NotImplementedException();
        public ServiceResponse SetPassword(string username, PasswordScheme scheme, byte[] password) => throw new NotImplementedException();
        public ServiceResponse ReSetPassword(string username, PasswordScheme scheme, byte[] password, BigIdentifier ResetPasswordID) => throw new NotImplementedException();
        public ServiceResponse CreateAddress(UserAddress address) => throw new NotImplementedException();
        public ServiceResponse GetAddress(UserIdentifier userID, UserAddressType addressType, out UserAddress result) => throw new NotImplementedException();
        public ServiceResponse GetAddresses(UserIdentifier userId, out UserAddressList result) => throw new NotImplementedException();
        public ServiceResponse SetUserPreferences(UserIdentifier userID, UserPreferences userPreferences) => throw new NotImplementedException();
        public ServiceResponse GetUserPreferences(UserIdentifier userID, out UserPreferences userPreferences) => throw new NotImplementedException();
        public ServiceResponse CreateUserPhoneNumber(UserPhoneNumber userPhoneNumber) => throw new NotImplementedException();
        public ServiceResponse GetUserPhoneNumber(UserIdentifier userID, out UserPhoneNumber userPhoneNumber) => throw new NotImplementedException();
        public ServiceResponse CreateFavorite(UserIdentifier userID, Favorite favorite, out FavoriteIdentifier newID) => throw new NotImplementedException();
        public ServiceResponse GetFavorites(FavoritesSearchFilter filter, out FavoritesSearchResult result) => throw new NotImplementedException();
        public ServiceResponse DeleteFavorite(FavoriteIdentifier favoriteIdentifier) => throw new NotImplementedException();
        public ServiceResponse UpdateApplicationPerson(IApplicationPerson person) => throw new NotImplementedException();
        public ServiceResponse GetMessages(MessageSearchFilter filter, out MessageSearchResult result) => throw new NotImplementedException();
        public ServiceResponse GetUserMessage(MessageIdentifier messageID, bool markAsRead, out Message message) => throw new NotImplementedException();
        public ServiceResponse GetUserMessageAttachments(MessageIdentifier messageID, out MessageAttachmentCollection result) => throw new NotImplementedException();
        public ServiceResponse CreateMessage(Message message) => throw new NotImplementedException();
        public ServiceResponse GetMessageHistory(UserIdentifier userID,MessageIdentifier messageID,out MessageStubCollection messages) => throw new NotImplementedException();
        public ServiceResponse GetUnReadMessageCount(UserIdentifier userIdentifier, MessageFolderIdentifier folderID, out int count) => throw new NotImplementedException();
        public ServiceResponse CreateBlockedUser(UserIdentifier userID, ApplicationUser blockedUser, out BlockedUserIdentifier newID) => throw new NotImplementedException();
        public ServiceResponse DeleteBlockedUser(BlockedUserIdentifier blockedUserID) => throw new NotImplementedException();
        public ServiceResponse SearchBlockedUsers(BlockedUserSearchFilter filter, out BlockedUserSearchResult result) => throw new NotImplementedException();
        public ServiceResponse UserMessageMarkAllRead(UserIdentifier userId, MessageType type) => throw new NotImplementedException();
        public ServiceResponse ResetPasswordRequestCreate(string emailAddress, out BigIdentifier id, out string password) => throw new NotImplementedException();
        public ServiceResponse VerifyResetPasswordRequest(BigIdentifier ID, string email, string token) => throw new NotImplementedException();
        public ServiceResponse DeactivateResetPasswordRequest(BigIdentifier ID) => throw new NotImplementedException();
        public ServiceResponse SetApplicationUserTaxDetails(UserIdentifier userId, CountryCode countryCode, string salesTaxNumber, string taxName) => throw new NotImplementedException();
        public ServiceResponse CreateBankAccount(UserBankAccount bankAccount, out BigIdentifier bankAccountId) => throw new NotImplementedException();
        public ServiceResponse GetBankAccount(UserIdentifier userID,out UserBankAccount bankAccount) => throw new NotImplementedException();
        public ServiceResponse UpdateBankAccount(UserBankAccount bankAccount) => throw new NotImplementedException();
        public ServiceResponse GetUserRoles(UserIdentifier userID,out List<ApplicationUserRole> userRoles) => throw new NotImplementedException();
        public ServiceResponse SetAssociatedUser(AssociatedUser associatedUser) => throw new NotImplementedException();
        public ServiceResponse IsAssociatedUser(AssociatedUser associatedUser, out bool isExists) => throw new NotImplementedException();
        public ServiceResponse JoinUserFreeSession(UserFreeSession freeSession) => throw new NotImplementedException();
        public ServiceResponse UserFreeSessioIsJoiend(UserFreeSession userFreeSession, out bool exists) => throw new NotImplementedException();
        public ServiceResponse FavoriteProviderProfilesGet(UserIdentifier userID, out List<SelectedProfileItem> profiles) => throw new NotImplementedException();
        public ServiceResponse GetFavoriteServiceProfiles(UserIdentifier userID, out List<SelectedProfileItem> profiles) => throw new NotImplementedException();
        public ServiceResponse FavoriteProfileCountGet(UserIdentifier userID, out int count) => throw new NotImplementedException();
        public ServiceResponse CreateNote(UserIdentifier userID, Note note) => throw new NotImplementedException();
        public ServiceResponse GetNote(NoteIdentifier noteID, out Note note) => throw new NotImplementedException();
        public ServiceResponse UpdateNote(Note note) => throw new NotImplementedException();
        public ServiceResponse DeleteNote(NoteIdentifier noteID) => throw new NotImplementedException();
        public ServiceResponse Search(NoteSearchFilter filter, out NoteSearchResult result) => throw new NotImplementedException();
        public ServiceResponse CreateUserFreeSession(UserFreeSession userFreeSession) => throw new NotImplementedException();
        public ServiceResponse UserFreeSessioIsUsed(UserFreeSession userFreeSession, out bool exists) => throw new NotImplementedException();
        public ServiceResponse ProviderFeedbackRequiredCreate(UserIdentifier userID, UserIdentifier associatedUserID, ServiceIdentifier ServiceId,DateTime activationTime,ScheduleItemIdentifier scheduleItemId) => throw new NotImplementedException();
        public ServiceResponse ProviderFeedbackRequiredIsExists(UserIdentifier userID, ServiceIdentifier ServiceId, ScheduleItemIdentifier scheduleItemId, out bool IsExists) => throw new NotImplementedException();
        public ServiceResponse ProviderFeedbackIsGiven(ScheduleItemIdentifier scheduleItemId, out bool IsGiven) => throw new NotImplementedException();
        public ServiceResponse ProviderFeedbackRequiredGetFirst(UserIdentifier userID, ProviderIdentifier associatedUserID, out ServiceIdentifier serviceId) => throw new NotImplementedException();
        public ServiceResponse CreateNotifyMe(NotifyMe notifyMe) => throw new NotImplementedException();
        public ServiceResponse GetNotifyMeList(NotifyMeSearchFilter filter, out NotifyMeSearchResult result) => throw new NotImplementedException();
        public ServiceResponse RemoveNotifyMe(NotifyMeIdentifier Id) => throw new NotImplementedException();
        public ServiceResponse CreateNotifyMeUserSubjectCategory(NotifyMeSubjectCategory category, out SubjectCategoryIdentifier subjectCategoryId) => throw new NotImplementedException();
        public ServiceResponse GetNotifyMeUserSubjectCategorys(UserIdentifier userId, SubjectCategoryIdentifier parentSubjectCategoryID, out NotifyMeSubjectCategoryList categorys) => throw new NotImplementedException();
        public ServiceResponse GetNotifyMeSubjectCategorys(UserIdentifier userId, SubjectCategoryIdentifier parentSubjectCategoryID, out NotifyMeSubjectCategoryList categorys) => throw new NotImplementedException();
        public ServiceResponse SetNotifyMeUserSelectedSubjectCategorys(NotifyMeUserSelectedSubjectCategoryList categorys) => throw new NotImplementedException();
        public ServiceResponse MatchNotifyMe(RequestService request, out NotifyMeList result) => throw new NotImplementedException();
        public ServiceResponse RemoveNotifyMeUserSelectedSubjectCategorys(NotifyMeUserSelectedSubjectCategoryList categorys) => throw new NotImplementedException();
        public ServiceResponse GetNotifyMeUserSelectedSubjectCategorys(UserIdentifier userID, out NotifyMeUserSelectedSubjectCategoryList categorys) => throw new NotImplementedException();
        public ServiceResponse SetNotifyMeUserSelectedSubjectCategory(NotifyMeUserSelectedSubjectCategory category) => throw new NotImplementedException();
        public ServiceResponse RemoveNotifyMeUserSelectedSubjectCategory(UserIdentifier userID, SubjectCategoryIdentifier subjectCategoryId) => throw new NotImplementedException();
        public ServiceResponse CreateRequestService(RequestService service, out RequestServiceIdentifier requestServiceId) => throw new NotImplementedException();
        public ServiceResponse GetRequestService(RequestServiceIdentifier Id, out RequestService result) => throw new NotImplementedException();
        public ServiceResponse ApproveRequestedService(RequestServiceIdentifier Id) => throw new NotImplementedException();
        public ServiceResponse GetWantedServiceList(UserIdentifier userID,ServiceWantedSearchFilter filter, out ServiceWantedSearchResult result) => throw new NotImplementedException();
        public ServiceResponse GetWantedService(UserIdentifier userID, RequestServiceIdentifier requestServiceId, out WantedService result) => throw new NotImplementedException();
        public ServiceResponse CreateResponseService(ResponseService response, out ResponseServiceIdentifier Id) => throw new NotImplementedException();
        public ServiceResponse GetResponseServiceList(ResponseServiceSearchFilter filter, out ResponseServiceSearchResult result) => throw new NotImplementedException();
        public ServiceResponse GetGivenResponses(ResponseServiceSearchFilter filter, out ResponseServiceSearchResult result) => throw new NotImplementedException();
        public ServiceResponse GetResponseService(ResponseServiceIdentifier responseServiceId, out ResponseService responseService) => throw new NotImplementedException();
        public ServiceResponse DeleteResponseService(ResponseServiceIdentifier Id) => throw new NotImplementedException();
        public ServiceResponse GetWantedCategoryList(UserIdentifier userId, out WantedParentCategoryList result) => throw new NotImplementedException();
        public ServiceResponse GetWantedServicesByCategoryName(ServiceWantedSearchFilter filter, string CategoryName, out ServiceWantedSearchResult result) => throw new NotImplementedException();
        public ServiceResponse GetRequestedServices(RequesteServiceSearchFilter filter, out RequesteServiceSearchResult result) => throw new NotImplementedException();
        public ServiceResponse DeleteRequestedService(RequestServiceIdentifier Id) => throw new NotImplementedException();
        public ServiceResponse GetRequestedServicesForApprove(RequesteServiceSearchFilter filter, out RequesteServiceSearchResult result) => throw new NotImplementedException();
    }
}
