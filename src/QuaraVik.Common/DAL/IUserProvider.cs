/*
 * Declares storage for application users and what belongs to them. This covers principals and
 * passwords, addresses, preferences, phone, favorites, messages, blocked users, password reset
 * requests, tax details and bank accounts. It also covers roles, associated users, free sessions,
 * notes, provider feedback requirements, notify-me subscriptions, and service requests with their
 * responses. Results return through out parameters next to a ServiceResponse. Yes-or-no checks
 * such as IsAssociatedUser and UserFreeSessioIsUsed answer through an out bool. Password members
 * take the password as a byte array together with a PasswordScheme.
 */
using System;
using System.Collections.Generic;

namespace QuaraVik.Common.DAL
{
    public interface IUserProvider
    {
        //user
        ServiceResponse CreateUser(ApplicationPrincipal principal, ApplicationUser user);
        ServiceResponse GetApplicationUser(UserIdentifier userID, out ApplicationUser applicationUser);
        /// <summary>
        /// Principals are read by username, while ApplicationUser is read by UserIdentifier.
        /// CreateUser takes both objects in one call.
        /// </summary>
        ServiceResponse GetPrincipalByUsername(string username, out ApplicationPrincipal principal);
        ServiceResponse SetPassword(string username, PasswordScheme scheme, byte[] password);
        /// <summary>
        /// Besides the username, scheme and bytes, this takes a BigIdentifier, the same type that
        /// ResetPasswordRequestCreate hands back.
        /// </summary>
        ServiceResponse ReSetPassword(string username, PasswordScheme scheme, byte[] password, BigIdentifier ResetPasswordID);

        // addresses
        ServiceResponse CreateAddress(UserAddress address);
        ServiceResponse GetAddress(UserIdentifier userID, UserAddressType addressType, out UserAddress result);
        /// <summary>
        /// Addresses are read singly by UserAddressType, or all at once for the user.
        /// </summary>
        ServiceResponse GetAddresses(UserIdentifier userId, out UserAddressList result);

        // preferences
        ServiceResponse SetUserPreferences(UserIdentifier userID, UserPreferences userPreferences);
        ServiceResponse GetUserPreferences(UserIdentifier userID, out UserPreferences userPreferences);

        // phone
        ServiceResponse CreateUserPhoneNumber(UserPhoneNumber userPhoneNumber);
        ServiceResponse GetUserPhoneNumber(UserIdentifier userID, out UserPhoneNumber userPhoneNumber);

        // favorites
        ServiceResponse CreateFavorite(UserIdentifier userID, Favorite favorite, out FavoriteIdentifier newID);
        ServiceResponse GetFavorites(FavoritesSearchFilter filter, out FavoritesSearchResult result);
        /// <summary>
        /// Favorites are created per user and read through a search filter, but deleted by
        /// FavoriteIdentifier alone.
        /// </summary>
        ServiceResponse DeleteFavorite(FavoriteIdentifier favoriteIdentifier);

        //User profile CRUD
        ServiceResponse UpdateApplicationPerson(IApplicationPerson person);

        ServiceResponse GetMessages(MessageSearchFilter filter, out MessageSearchResult result);
        /// <summary>
        /// markAsRead is passed on each call, so the caller chooses per fetch.
        /// </summary>
        ServiceResponse GetUserMessage(MessageIdentifier messageID, bool markAsRead, out Message message);
        ServiceResponse GetUserMessageAttachments(MessageIdentifier messageID, out MessageAttachmentCollection result);
        ServiceResponse CreateMessage(Message message);

        ServiceResponse GetMessageHistory(UserIdentifier userID,MessageIdentifier messageID,out MessageStubCollection messages);
        /// <summary>
        /// Unread counts are per user and MessageFolderIdentifier, while UserMessageMarkAllRead
        /// works by MessageType instead of folder.
        /// </summary>
        ServiceResponse GetUnReadMessageCount(UserIdentifier userIdentifier, MessageFolderIdentifier folderID, out int count);

        /// <summary>
        /// Blocking takes the whole ApplicationUser to block and returns a BlockedUserIdentifier,
        /// which DeleteBlockedUser needs.
        /// </summary>
        ServiceResponse CreateBlockedUser(UserIdentifier userID, ApplicationUser blockedUser, out BlockedUserIdentifier newID);
        ServiceResponse DeleteBlockedUser(BlockedUserIdentifier blockedUserID);
        ServiceResponse SearchBlockedUsers(BlockedUserSearchFilter filter, out BlockedUserSearchResult result);
        ServiceResponse UserMessageMarkAllRead(UserIdentifier userId, MessageType type);

        //reset password
        ServiceResponse ResetPasswordRequestCreate(string emailAddress, out BigIdentifier id, out string password);
        /// <summary>
        /// Takes the request ID together with an email and token and has no out value, so its
        /// outcome travels only in the ServiceResponse.
        /// </summary>
        ServiceResponse VerifyResetPasswordRequest(BigIdentifier ID, string email, string token);
        ServiceResponse DeactivateResetPasswordRequest(BigIdentifier ID);
        //tax
        ServiceResponse SetApplicationUserTaxDetails(UserIdentifier userId, CountryCode countryCode, string salesTaxNumber, string taxName);

        //user bank account
        ServiceResponse CreateBankAccount(UserBankAccount bankAccount, out BigIdentifier bankAccountId);
        /// <summary>
        /// Reads by UserIdentifier, not by the BigIdentifier that CreateBankAccount returns.
        /// </summary>
        ServiceResponse GetBankAccount(UserIdentifier userID,out UserBankAccount bankAccount);
        ServiceResponse UpdateBankAccount(UserBankAccount bankAccount);

        ServiceResponse GetUserRoles(UserIdentifier userID,out List<ApplicationUserRole> userRoles);

        ServiceResponse SetAssociatedUser(AssociatedUser associatedUser);

        /// <summary>
        /// Takes the same AssociatedUser type that SetAssociatedUser stores and answers through
        /// isExists.
        /// </summary>
        ServiceResponse IsAssociatedUser(AssociatedUser associatedUser, out bool isExists);

        ServiceResponse JoinUserFreeSession(UserFreeSession freeSession);
        /// <summary>
        /// JoinUserFreeSession and CreateUserFreeSession both take a UserFreeSession. The two check
        /// methods take the same type and answer through an out bool.
        /// </summary>
        ServiceResponse UserFreeSessioIsJoiend(UserFreeSession userFreeSession, out bool exists);

        //favorite profiles
        ServiceResponse FavoriteProviderProfilesGet(UserIdentifier userID, out List<SelectedProfileItem> profiles);
        ServiceResponse GetFavoriteServiceProfiles(UserIdentifier userID, out List<SelectedProfileItem> profiles);
        /// <summary>
        /// Gives the count alone as an int, without the profile lists returned by the two methods
        /// above.
        /// </summary>
        ServiceResponse FavoriteProfileCountGet(UserIdentifier userID, out int count);
        ServiceResponse CreateNote(UserIdentifier userID, Note note);
        ServiceResponse GetNote(NoteIdentifier noteID, out Note note);
        ServiceResponse UpdateNote(Note note);
        ServiceResponse DeleteNote(NoteIdentifier noteID);
        /// <summary>
        /// Notes are created under a UserIdentifier, but GetNote, UpdateNote and DeleteNote take no
        /// user. Search finds them by NoteSearchFilter.
        /// </summary>
        ServiceResponse Search(NoteSearchFilter filter, out NoteSearchResult result);

        ServiceResponse CreateUserFreeSession(UserFreeSession userFreeSession);
        ServiceResponse UserFreeSessioIsUsed(UserFreeSession userFreeSession, out bool exists);

        /// <summary>
        /// Requirements are created by user, associated user, service and schedule item with an
        /// activation time. The existence check takes user, service and schedule item.
        /// </summary>
        ServiceResponse ProviderFeedbackRequiredCreate(UserIdentifier userID, UserIdentifier associatedUserID, ServiceIdentifier ServiceId,DateTime activationTime,ScheduleItemIdentifier scheduleItemId);
        ServiceResponse ProviderFeedbackRequiredIsExists(UserIdentifier userID, ServiceIdentifier ServiceId, ScheduleItemIdentifier scheduleItemId, out bool IsExists);
        ServiceResponse ProviderFeedbackIsGiven(ScheduleItemIdentifier scheduleItemId, out bool IsGiven);
        /// <summary>
        /// Returns one ServiceIdentifier for a user and a provider, not a list.
        /// </summary>
        ServiceResponse ProviderFeedbackRequiredGetFirst(UserIdentifier userID, ProviderIdentifier associatedUserID, out ServiceIdentifier serviceId);

        ServiceResponse CreateNotifyMe(NotifyMe notifyMe);
        ServiceResponse GetNotifyMeList(NotifyMeSearchFilter filter, out NotifyMeSearchResult result);

        /// <summary>
        /// Removal needs only the NotifyMeIdentifier.
        /// </summary>
        ServiceResponse RemoveNotifyMe(NotifyMeIdentifier Id);

        //--user category
        ServiceResponse CreateNotifyMeUserSubjectCategory(NotifyMeSubjectCategory category, out SubjectCategoryIdentifier subjectCategoryId);
        /// <summary>
        /// The two category reads share parameters and result type, and both are filtered by a
        /// parent SubjectCategoryIdentifier.
        /// </summary>
        ServiceResponse GetNotifyMeUserSubjectCategorys(UserIdentifier userId, SubjectCategoryIdentifier parentSubjectCategoryID, out NotifyMeSubjectCategoryList categorys);
        ServiceResponse GetNotifyMeSubjectCategorys(UserIdentifier userId, SubjectCategoryIdentifier parentSubjectCategoryID, out NotifyMeSubjectCategoryList categorys);

        ServiceResponse SetNotifyMeUserSelectedSubjectCategorys(NotifyMeUserSelectedSubjectCategoryList categorys);
        /// <summary>
        /// Takes a RequestService and returns a NotifyMeList, so service requests are matched
        /// against notify-me entries.
        /// </summary>
        ServiceResponse MatchNotifyMe(RequestService request, out NotifyMeList result);

        ServiceResponse RemoveNotifyMeUserSelectedSubjectCategorys(NotifyMeUserSelectedSubjectCategoryList categorys);
        ServiceResponse GetNotifyMeUserSelectedSubjectCategorys(UserIdentifier userID, out NotifyMeUserSelectedSubjectCategoryList categorys);
        ServiceResponse SetNotifyMeUserSelectedSubjectCategory(NotifyMeUserSelectedSubjectCategory category);
        /// <summary>
        /// The single removal takes user and category identifiers, while the plural form takes a
        /// NotifyMeUserSelectedSubjectCategoryList.
        /// </summary>
        ServiceResponse RemoveNotifyMeUserSelectedSubjectCategory(UserIdentifier userID, SubjectCategoryIdentifier subjectCategoryId);

        ServiceResponse CreateRequestService(RequestService service, out RequestServiceIdentifier requestServiceId);
        ServiceResponse GetRequestService(RequestServiceIdentifier Id, out RequestService result);
        /// <summary>
        /// Approval, fetch and deletion of a request each take the RequestServiceIdentifier that
        /// CreateRequestService returns.
        /// </summary>
        ServiceResponse ApproveRequestedService(RequestServiceIdentifier Id);
        ServiceResponse GetWantedServiceList(UserIdentifier userID,ServiceWantedSearchFilter filter, out ServiceWantedSearchResult result);
        ServiceResponse GetWantedService(UserIdentifier userID, RequestServiceIdentifier requestServiceId, out WantedService result);

        //--response
        ServiceResponse CreateResponseService(ResponseService response, out ResponseServiceIdentifier Id);
        ServiceResponse GetResponseServiceList(ResponseServiceSearchFilter filter, out ResponseServiceSearchResult result);
        ServiceResponse GetGivenResponses(ResponseServiceSearchFilter filter, out ResponseServiceSearchResult result);
        /// <summary>
        /// Responses are fetched singly by the identifier that CreateResponseService returns, or
        /// listed through a ResponseServiceSearchFilter.
        /// </summary>
        ServiceResponse GetResponseService(ResponseServiceIdentifier responseServiceId, out ResponseService responseService);

        ServiceResponse DeleteResponseService(ResponseServiceIdentifier Id);
        ServiceResponse GetWantedCategoryList(UserIdentifier userId, out WantedParentCategoryList result);
        /// <summary>
        /// Filters by a category name passed as a string, besides the search filter.
        /// </summary>
        ServiceResponse GetWantedServicesByCategoryName(ServiceWantedSearchFilter filter, string CategoryName, out ServiceWantedSearchResult result);

        ServiceResponse GetRequestedServices(RequesteServiceSearchFilter filter, out RequesteServiceSearchResult result);
        ServiceResponse DeleteRequestedService(RequestServiceIdentifier Id);
        /// <summary>
        /// Shares filter and result types with GetRequestedServices.
        /// </summary>
        ServiceResponse GetRequestedServicesForApprove(RequesteServiceSearchFilter filter, out RequesteServiceSearchResult result);

    }
}
