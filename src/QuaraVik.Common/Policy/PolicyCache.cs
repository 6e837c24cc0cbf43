using System;
using System.Collections.Generic;
using System.Drawing;
using RenteNor.Library.Policy;

namespace QuaraVik.Common.Policy
{
    /// <summary>
    /// Represents the Policy for the System.
    /// </summary>
    public class PolicyCache : RenteNor.Library.Policy.PolicyCache
    {

        /// <summary>
        /// This token is used for thread synchronization.
        /// </summary>
        private static readonly object LockTarget = new object();

        /// <summary>
        /// When the Policy Settings should next be loaded from the provider.
        /// </summary>
        private static DateTime _nextRefreshDate = DateTime.MinValue;

        /// <summary>
        /// The PolicyCache singleton.
        /// </summary>
        private static PolicyCache _current = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        private PolicyCache() : base(33)
        {
            // Each Add registers a setting by name with a built-in default. Current overwrites
            // these by name from stored settings, and stored names not registered here are
            // ignored.
            PolicyCacheExpiration = Add<TimeSpan>("PolicyCacheExpiration", TimeSpan.FromMinutes(5));
            SystemGenesisDate = Add<DateTime>("SystemGenesisDate", new DateTime(2010, 1, 1));
            RegisteredOfficeCountryCode = Add<string>("RegisteredOfficeCountryCode", "GB");
            RegisteredOfficeTimeZoneID = Add<string>("RegisteredOfficeTimeZoneID", "GMT Standard Time");
            // The default contains HTML markup, so anything showing it as plain text will show the
            // tags.
            SystemInvoiceCompanyName = Add<string>("SystemInvoiceCompanyName", "Tutor<span class=\"highlight2\">Hub</span>");
            SystemInvoiceCompanyNumber = Add<string>("SystemInvoiceCompanyNumber", "");
            SystemInvoiceSalesTaxNumber = Add<string>("SystemInvoiceSalesTaxNumber", "To be filled in.");
            SystemInvoiceAddressLine1 = Add<string>("SystemInvoiceAddressLine1", "");
            SystemInvoiceAddressLine2 = Add<string>("SystemInvoiceAddressLine2", "");
            SystemInvoiceAddressLine3 = Add<string>("SystemInvoiceAddressLine3", "");
            SystemInvoiceCity = Add<string>("SystemInvoiceCity", "London");
            SystemInvoiceState = Add<string>("SystemInvoiceState", "");
            SystemInvoicePostCode = Add<string>("SystemInvoicePostCode", "To be filled in.");
            // Given a string, which relies on a conversion from string to CountryCode.
            SystemInvoiceCountry = Add<CountryCode>("SystemInvoiceCountry", "GB");

            TransactionHistoryScope = Add<int>("TransactionHistoryScope", 12);
            MaxGroupSessionAttendees = Add<int>("MaxGroupSessionAttendees", 10);
            ServiceQuoteDuration = Add<TimeSpan>("ServiceQuoteDuration", TimeSpan.FromHours(6));
            WebApplicationRoot = Add<string>("WebApplicationRoot", "http://localhost/");
            NoReplyEmailAddress = Add<string>("NoReplyEmailAddress", "noreply@tutorhub.example");
            // This is a TimeSpan, not a count of seconds. The default is 30 minutes.
            UserSessionDuration = Add<TimeSpan>("UserSessionDuration", TimeSpan.FromMinutes(30));
            // The default lease is 180 days.
            PersistentUserTicketLease = Add<TimeSpan>("PersistentUserTicketLease", TimeSpan.FromDays(180));
            UserOnlineActivityWindow = Add<TimeSpan>("UserOnlineActivityWindow", TimeSpan.FromMinutes(5));
            // Each cached data kind has a sliding and an absolute limit, with defaults of 1 and 5
            // minutes. CountryCache uses the Subject pair.
            SystemPropertySlidingExpiration = Add<TimeSpan>("SystemPropertySlidingExpiration", TimeSpan.FromMinutes(1));
            SystemPropertyAbsoluteExpiration = Add<TimeSpan>("SystemPropertyAbsoluteExpiration", TimeSpan.FromMinutes(5));
            SubjectSlidingExpiration = Add<TimeSpan>("SubjectSlidingExpiration", TimeSpan.FromMinutes(1));
            SubjectAbsoluteExpiration = Add<TimeSpan>("SubjectAbsoluteExpiration", TimeSpan.FromMinutes(5));
            LanguageSlidingExpiration = Add<TimeSpan>("LanguageSlidingExpiration", TimeSpan.FromMinutes(1));
            LanguageAbsoluteExpiration = Add<TimeSpan>("LanguageAbsoluteExpiration", TimeSpan.FromMinutes(5));
            TimeZoneSlidingExpiration = Add<TimeSpan>("TimeZoneSlidingExpiration", TimeSpan.FromMinutes(1));
            TimeZoneAbsoluteExpiration = Add<TimeSpan>("TimeZoneAbsoluteExpiration", TimeSpan.FromMinutes(5));
            SalesTaxZoneSlidingExpiration = Add<TimeSpan>("SalesTaxZoneSlidingExpiration", TimeSpan.FromMinutes(1));
            SalesTaxZoneAbsoluteExpiration = Add<TimeSpan>("SalesTaxZoneAbsoluteExpiration", TimeSpan.FromMinutes(5));
            FXRateSetSlidingExpiration = Add<TimeSpan>("FXRateSetSlidingExpiration", TimeSpan.FromMinutes(1));
            FXRateSetAbsoluteExpiration = Add<TimeSpan>("FXRateSetAbsoluteExpiration", TimeSpan.FromMinutes(5));
            FXTariffSlidingExpiration = Add<TimeSpan>("FXTariffSlidingExpiration", TimeSpan.FromMinutes(1));
            FXTariffAbsoluteExpiration = Add<TimeSpan>("FXTariffAbsoluteExpiration", TimeSpan.FromMinutes(5));
            // The batch refresh interval for FX rates is 60 minutes, separate from the FX cache
            // expiries above.
            FXRateRefreshInterval = Add<TimeSpan>("FXRateRefreshInterval", TimeSpan.FromMinutes(60));
            // Read by CountryCache when a localised list loads. True merges the list with the
            // invariant one, and false uses it as loaded.
            DoCountryFallback = Add<bool>("DoCountryFallback", true);
            DoSubjectFallback  = Add<bool>("DoSubjectFallback", true);
            DoLanguageFallback  = Add<bool>("DoLanguageFallback", true);
            // 25 subjects are returned per frame.
            SubjectPickerFrameSize = Add<int>("SubjectPickerFrameSize", 25);
            // Page sizes count items per page: 100 for transactions and 25 for the other lists.
            TransactionListPageSize = Add<int>("TransactionListPageSize", 100);
            MessageListPageSize = Add<int>("MessageListPageSize", 25);
            UserAppointmentPageSize = Add<int>("UserAppointmentPageSize", 25);
            FavoritesListPageSize = Add<int>("FavoritesListPageSize", 25);
            BlockedUserListPageSize = Add<int>("BlockedUserListPageSize", 25);
            InvoiceListPageSize = Add<int>("InvoiceListPageSize", 25);
            // Chunk size in bytes. At 8040, a 1048576-byte blob goes out in 131 chunks, the last
            // one partly filled.
            BinaryDataChunkSize = Add<int>("BinaryDataChunkSize", 8040);
            // Each list is one comma-separated string, and extensions keep their leading dot.
            LegalVideoFileExtensions = Add<string>("LegalVideoFileExtensions", ".flv");
            LegalVideoMIMETypes = Add<string>("LegalVideoMIMETypes", "video/x-flv,application/octet-stream");
            LegalDocFileExtensions = Add<string>("LegalDocFileExtensions", ".pdf,.doc,.xls");
            LegalMessageAttachmentFileExtensions = Add<string>("LegalMessageAttachmentFileExtensions", ".doc");
            LegalDocMIMETypes = Add<string>("LegalDocMIMETypes", "");
            LegalImageFileExtensions = Add<string>("LegalImageFileExtensions", ".bmp,.gif,.jpg,.jpeg,.png");
            LegalImageMIMETypes = Add<string>("LegalImageMIMETypes", "image/bmp,image/x-windows-bmp,image/gif,image/jpeg,image/png");
            // The limit is in bytes, and 1048576 is 1024 × 1024.
            MaxUploadedImageSize = Add<int>("MaxUploadedImageSize", 1048576);
            MaxMessageAttachmentSize = Add<int>("MaxMessageAttachmentSize", 5388608);
            // Target dimensions are width by height: 150 × 150 for profile images and 300 × 150
            // for company logos.
            ProfileImageSize = Add<Size>("ProfileImageSize", new Size(150, 150));
            CompanyLogoSize = Add<Size>("CompanyLogoSize", new Size(300, 150));
            DefaultAppointmentRequestDuration = Add<TimeSpan>("DefaultAppointmentRequestDuration", TimeSpan.FromMinutes(15));
            UserAccountBalanceCacheDuration = Add<TimeSpan>("UserAccountBalanceCacheDuration", TimeSpan.FromMinutes(3));

            MegaMeetingDomain = Add<string>("MegaMeetingDomain", "tutorhub.megameeting.com");
            MegaMeetingServiceUrl = Add<string>("MegaMeetingServiceUrl", "http://tutorhub.megameeting.com/api/service.php");
            MegaMeetingHostServiceUrl = Add<string>("MegaMeetingHostServiceUrl", "http://tutorhub.megameeting.com/api/host.php");
            MegaMeetingUsername = Add<string>("MegaMeetingUsername", "quaravik");
            MegaMeetingPassword = Add<string>("MegaMeetingPassword", "<meeting-password>");
            // Testing mode is off by default, and the two testing settings below belong to it.
            MegaMeetingTestingMode = Add<bool>("MegaMeetingTestingMode", false);
            MegaMeetingTestingHostServiceUrl = Add<string>("MegaMeetingTestingHostServiceUrl", "http://tutorhub.example/Services/MegaMeetingTestingServiceHost.asmx");
            MegaMeetingTestingUsageXML = Add<string>("MegaMeetingTestingUsageXML", "http://tutorhub.example/Services/XML_meetingUsage.xml");

            // Defaults are 60, 5, 5 and 10 minutes. Each field's summary says which point in a
            // booking it is measured from.
            MeetingBuildUpBuffer = Add<TimeSpan>("MeetingBuildUpBuffer", TimeSpan.FromMinutes(60));
            MeetingOpenStateBuffer = Add<TimeSpan>("MeetingOpenStateBuffer", TimeSpan.FromMinutes(5));
            MeetingCloseStateBuffer = Add<TimeSpan>("MeetingCloseStateBuffer", TimeSpan.FromMinutes(5));
            MeetingTearDownBuffer = Add<TimeSpan>("MeetingTearDownBuffer", TimeSpan.FromMinutes(10));
            
            // Both URLs share one default, so overriding one in the store leaves the other
            // unchanged.
            PayPalUrl = Add<string>("PayPalUrl", "https://www.sandbox.paypal.com/us/cgi-bin/webscr");
            PayPalIPNVerifyUrl = Add<string>("PayPalIPNVerifyUrl", "https://www.sandbox.paypal.com/us/cgi-bin/webscr");
            PayPalIPNListenerUrl = Add<string>("PayPalIPNListenerUrl", "http://203.0.113.10/PayPal/IPNListener.ashx");
            // The three currency accounts share one default, and each can be overridden separately
            // by name.
            PayPalMerchantAccountEUR = Add<string>("PayPalMerchantAccountEUR", "merchant@payments.example");
            PayPalMerchantAccountGBP = Add<string>("PayPalMerchantAccountGBP", "merchant@payments.example");
            PayPalMerchantAccountUSD = Add<string>("PayPalMerchantAccountUSD", "merchant@payments.example");
            PayPalUploadFileRecipients = Add<string>("PayPalUploadFileRecipients", "uploads@payments.example");
            PayPalTestMode = Add<bool>("PayPalTestMode", false);
            
            // The send and authentication modes are free strings, and nothing in this class checks
            // their values.
            SmtpSendMode =  Add<string>("SmtpSendMode", "Network");
            SmtpHost =  Add<string>("SmtpHost", "127.0.0.1");
            // 25 is the standard SMTP port.
            SmtpPort =  Add<int>("SmtpPort", 25);
            SmtpPickupDirectory = Add<string>("SmtpPickupDirectory", "");
            SmtpAuthenticationMode =  Add<string>("SmtpAuthenticationMode", "None");
            SmtpDomain =  Add<string>("SmtpDomain", "");
            SmtpUsername =  Add<string>("SmtpUsername", "");
            SmtpPassword =  Add<string>("SmtpPassword", "");

            FeedbackMinimum = Add<int>("FeedbackMinimum", 5);
            // Matched by this exact name, so a stored setting must use the same spelling.
            ShedulerTimeInAdvance = Add<TimeSpan>("ShedulerTimeInAdvance", TimeSpan.FromMinutes(5));

            LinkedInConsumerKey = Add<string>("LinkedInConsumerKey", "");
            LinkedInConsumerSecret = Add<string>("LinkedInConsumerSecret", "");
        }

        /// <summary>
        /// The current Policy Cache.
        /// </summary>
        static public PolicyCache Current
        {
            // Double-checked reload. The unlocked test keeps the common path lock-free, and the
            // second test stops threads queued on the lock from reloading again.
            get       
            {
                // Check if the Policy Cache needs to be refreshed from the persistent backing store.
                if (_nextRefreshDate < DateTime.Now)
                {
                    // The expiration time has passed the present time - need to synchronize threads briefly while we reload.
                    lock(LockTarget)
                    {
                        // Double check that a reload is not already underway (on another thread).
                        if (_nextRefreshDate < DateTime.Now)
                        {
                            // Load the most recent policy settings in.
                            List<PolicySettingEntity> settings;
                            // A failed load keeps the previous cache and still moves the next
                            // refresh out by one expiry period. With the default 5 minutes, a
                            // failure at 10:00 is retried on the first call after 10:05.
                            ServiceResponse response = QuaraVik.Common.DAL.ProviderFactory.Singleton.ConfigProvider.GetPolicySettings(out settings);
                            // A fresh instance starts from defaults, so a setting removed from the
                            // store reverts to its default on the next reload.
                            if (response.IsValid)
                            {
                                // Create the new policy cache.
                                PolicyCache pc = new PolicyCache();
                                // The new cache is filled completely before it replaces _current,
                                // so readers never see a half-loaded instance.
                                foreach(PolicySettingEntity entity in settings)
                                {
                                    if (entity == null)
                                        continue;

                                    // Update the property value from the database.
                                    PolicySetting old = pc.Get(entity.Name);
                                    // Names not registered in the constructor return null and are
                                    // skipped.
                                    if (old != null) 
                                    {
                                        // The outcome of TrySetValue is not checked, so one
                                        // rejected value does not stop the remaining settings from
                                        // loading.
                                        old.TrySetValue(PropertyParser.Parse(entity));
                                    }
                                }

                                // Set the new cache as the current.
                                _current = pc;
                            }
                            else if (_current == null)
                            {
                                // Thrown only when no cache has ever loaded. Later failures keep
                                // serving the previous settings.
                                throw new Exception(string.Format("Could not retrieve Policy Settings from provider ({0}).", response));
                            }

                            // Establish next refresh date.
                            _nextRefreshDate = DateTime.Now.Add(_current.PolicyCacheExpiration.Value);
                        }
                    }
                }

                // Return the current cache.
                return _current;
            }
        }

        /// <summary>
        /// The SMTP configuration.
        /// </summary>
        private SmtpConfig _smtpConfig = null;

        /// <summary>
        /// The SMTP configuration.
        /// </summary>
        public SmtpConfig SmtpConfig
        {
            // Built once per PolicyCache instance. Each reload creates a new instance, so SMTP
            // settings are rebuilt after every policy refresh.
            get
            {
                if (_smtpConfig == null)
                {
                    // Double-checked under a per-instance lock, so two threads never build it
                    // twice for the same cache.
                    lock(this)
                    {
                        if (_smtpConfig == null)
                        {
                            _smtpConfig = SmtpConfig.Create(this);
                        }
                    }
                }

                return _smtpConfig;
            }
        }

        /// <summary>
        /// How long the policy settings are held before being reloaded from the provider.
        /// </summary>
        public readonly PolicySetting<TimeSpan> PolicyCacheExpiration;

        /// <summary>
        /// The root URL of the web application.
        /// </summary>
        public readonly PolicySetting<string> WebApplicationRoot;

        /// <summary>
        /// The company name printed on system invoices.
        /// </summary>
        public readonly PolicySetting<string> SystemInvoiceCompanyName;

        /// <summary>
        /// The company number printed on system invoices.
        /// </summary>
        public readonly PolicySetting<string> SystemInvoiceCompanyNumber;

        /// <summary>
        /// The sales tax number printed on system invoices.
        /// </summary>
        public readonly PolicySetting<string> SystemInvoiceSalesTaxNumber;

        /// <summary>
        /// The first address line printed on system invoices.
        /// </summary>
        public readonly PolicySetting<string> SystemInvoiceAddressLine1;

        /// <summary>
        /// The second address line printed on system invoices.
        /// </summary>
        public readonly PolicySetting<string> SystemInvoiceAddressLine2;

        /// <summary>
        /// The third address line printed on system invoices.
        /// </summary>
        public readonly PolicySetting<string> SystemInvoiceAddressLine3;

        /// <summary>
        /// The city printed on system invoices.
        /// </summary>
        public readonly PolicySetting<string> SystemInvoiceCity;

        /// <summary>
        /// The state printed on system invoices.
        /// </summary>
        public readonly PolicySetting<string> SystemInvoiceState;

        /// <summary>
        /// The post code printed on system invoices.
        /// </summary>
        public readonly PolicySetting<string> SystemInvoicePostCode;

        /// <summary>
        /// The country printed on system invoices.
        /// </summary>
        public readonly PolicySetting<CountryCode> SystemInvoiceCountry;
	
        /// <summary>
        /// The time zone identifier of the Registered Office.
        /// </summary>
        public readonly PolicySetting<string> RegisteredOfficeTimeZoneID;

        /// <summary>
        /// The base country for the system: all of the policy settings are delivered within this country by default.
        /// </summary>
        public readonly PolicySetting<string> RegisteredOfficeCountryCode;
        
        /// <summary>
        /// What to do if a policy setting is not found in the Policy Setting table for the user's chosen country: should 
        /// we pick the next country in the path supplied by the countries adaptor?
        /// </summary>
        public readonly PolicySetting<bool> DoCountryFallback;

        /// <summary>
        /// What to do if a policy setting is not found in the Policy Setting table for the user's chosen subject: should 
        /// we pick the next subject in the parent-subject relationship?
        /// </summary>
        public readonly PolicySetting<bool> DoSubjectFallback;

        /// <summary>
        /// What to do if a policy setting is not found in the Policy Setting table for the user's chosen language: should 
        /// we pick the next language in the pecking order supplied by the culture adaptor?
        /// </summary>
        public readonly PolicySetting<bool> DoLanguageFallback;

        /// <summary>
        /// The number of seconds of duration after which a web session on the site expires.
        /// </summary>
        public readonly PolicySetting<TimeSpan> UserSessionDuration;

        /// <summary>
        /// The period of time for which to keep user sessions alive, registered in the Session Token state.
        /// </summary>
        public readonly PolicySetting<TimeSpan> PersistentUserTicketLease;

        /// <summary>
        /// The period of time over which we consider a user online, having regard to his or her last web site activity.
        /// </summary>
        public readonly PolicySetting<TimeSpan> UserOnlineActivityWindow;

        /// <summary>
        /// The number of seconds between refreshes of the system property cache, if the cache is not expired (ie if the cache has been referenced in the last 1m).
        /// </summary>
        public readonly PolicySetting<TimeSpan> SystemPropertySlidingExpiration;

        /// <summary>
        /// The number of seconds after which the system property cache expires and will be refreshed from the database.
        /// </summary>
        public readonly PolicySetting<TimeSpan> SystemPropertyAbsoluteExpiration;

        /// <summary>
        /// The date on which the system came into operation.
        /// </summary>
        public readonly PolicySetting<DateTime> SystemGenesisDate;

        /// <summary>
        /// The cached number of subject entities are refreshed after this number of seconds.
        /// </summary>
        public readonly PolicySetting<TimeSpan> SubjectSlidingExpiration;

        /// <summary>
        /// The cached subject entities exire after this number of seconds.
        /// </summary>
        public readonly PolicySetting<TimeSpan> SubjectAbsoluteExpiration;

        /// <summary>
        /// The subject picker returns this number of subjects at once: if no subjects selected, this is the default first subject frame.
        ///     As more users selected, more frames may be displayed as appropriate.
        /// </summary>
        public readonly PolicySetting<int> SubjectPickerFrameSize;

        /// <summary>
        /// Language data is refreshed when it is older than this number of seconds, on READs.
        /// </summary>
        public readonly PolicySetting<TimeSpan> LanguageSlidingExpiration;

        /// <summary>
        /// Language data is hard refreshed after this number of seconds.
        /// </summary>
        public readonly PolicySetting<TimeSpan> LanguageAbsoluteExpiration;

        /// <summary>
        /// SalesTax data is refreshed when it is older than this number of seconds, on READs.
        /// </summary>
        public readonly PolicySetting<TimeSpan> SalesTaxZoneSlidingExpiration;

        /// <summary>
        /// SalesTax data is hard refreshed after this number of seconds.
        /// </summary>
        public readonly PolicySetting<TimeSpan> SalesTaxZoneAbsoluteExpiration;

        /// <summary>
        /// FXRate set data is refreshed when it is older than this number of seconds, on READs.
        /// </summary>
        public readonly PolicySetting<TimeSpan> FXRateSetSlidingExpiration;

        /// <summary>
        /// FXRate set data is hard refreshed after this number of seconds.
        /// </summary>
        public readonly PolicySetting<TimeSpan> FXRateSetAbsoluteExpiration;

        /// <summary>
        /// FX tariff data is refreshed when it is older than this number of seconds, on READs.
        /// </summary>
        public readonly PolicySetting<TimeSpan> FXTariffSlidingExpiration;

        /// <summary>
        /// FX tariff data is hard refreshed after this number of seconds.
        /// </summary>
        public readonly PolicySetting<TimeSpan> FXTariffAbsoluteExpiration;

        /// <summary>
        /// The FXRate table is batch updated with currency rates for all registered currencies, at this interval.
        /// </summary>
        public readonly PolicySetting<TimeSpan> FXRateRefreshInterval;

        /// <summary>
        /// Minimum required feedback count.
        /// </summary>
        public readonly PolicySetting<int> FeedbackMinimum;

        /// <summary>
        /// Time zone data is refreshed when it is older than this number of seconds, on READs.
        /// </summary>
        public readonly PolicySetting<TimeSpan> TimeZoneSlidingExpiration;

        /// <summary>
        /// Time zone data is hard refreshed after this number of seconds.
        /// </summary>
        public readonly PolicySetting<TimeSpan> TimeZoneAbsoluteExpiration;

        /// <summary>
        /// The default depth into the transaction history to be rendered in the transaction history viewer.
        /// </summary>
        public readonly PolicySetting<int> TransactionHistoryScope;

        /// <summary>
        /// The maximum size of a group session.
        /// </summary>
        public readonly PolicySetting<int> MaxGroupSessionAttendees;

        /// <summary>
        /// The address to put in the FROM: field when sending emails.
        /// </summary>
        public readonly PolicySetting<string> NoReplyEmailAddress;

        /// <summary>
        /// Items per page, default 100.
        /// </summary>
        public readonly PolicySetting<int> TransactionListPageSize;

        /// <summary>
        /// Items per page, default 25.
        /// </summary>
        public readonly PolicySetting<int> MessageListPageSize;

        /// <summary>
        /// Items per page, default 25.
        /// </summary>
        public readonly PolicySetting<int> UserAppointmentPageSize;

        /// <summary>
        /// Items per page, default 25.
        /// </summary>
        public readonly PolicySetting<int> FavoritesListPageSize;

        /// <summary>
        /// Items per page, default 25.
        /// </summary>
        public readonly PolicySetting<int> BlockedUserListPageSize;

        /// <summary>
        /// Items per page, default 25.
        /// </summary>
        public readonly PolicySetting<int> InvoiceListPageSize;

        /// <summary>
        /// The chunk size: when chunking blobs to the client, the size in bytes of each chunk.
        /// </summary>
        public readonly PolicySetting<int> BinaryDataChunkSize;

        /// <summary>
        /// List of legal MIME types for Video content.
        /// </summary>
        public readonly PolicySetting<string> LegalVideoMIMETypes;

        /// <summary>
        /// List of legal extensions for Video content.
        /// </summary>
        public readonly PolicySetting<string> LegalVideoFileExtensions;

        /// <summary>
        /// List of legal MIME types for Document content.
        /// </summary>
        public readonly PolicySetting<string> LegalDocMIMETypes;

        /// <summary>
        /// List of legal extensions for Document content.
        /// </summary>
        public readonly PolicySetting<string> LegalDocFileExtensions;

        /// <summary>
        /// List of legal MIME types for Image content.
        /// </summary>
        public readonly PolicySetting<string> LegalImageMIMETypes;

        /// <summary>
        /// List of legal extensions for message attachment content.
        /// </summary>
        public readonly PolicySetting<string> LegalMessageAttachmentFileExtensions;

        /// <summary>
        /// List of legal extensions for Image content.
        /// </summary>
        public readonly PolicySetting<string> LegalImageFileExtensions;

        /// <summary>
        /// Size in bytes, default 1048576 (1024 × 1024).
        /// </summary>
        public readonly PolicySetting<int> MaxUploadedImageSize;

        /// <summary>
        /// Size in bytes.
        /// </summary>
        public readonly PolicySetting<int> MaxMessageAttachmentSize;

        /// <summary>
        ///  The size of final, processed profile photograph for the User; rescaling is performed only if and when the uploaded photograph exceeds
        /// the target dimensions specified in the Policy Setting.
        /// </summary>
        public readonly PolicySetting<System.Drawing.Size> ProfileImageSize;

        /// <summary>
        ///  The size of final, processed company logo; rescaling is performed only if and when the uploaded logo exceeds
        /// the target dimensions specified in the Policy Setting.
        /// </summary>
        public readonly PolicySetting<System.Drawing.Size> CompanyLogoSize;

        /// <summary>
        /// The initial duration of an appointment request.
        /// </summary>
        public readonly PolicySetting<TimeSpan> DefaultAppointmentRequestDuration;


        /// <summary>
        /// How long a user's account balance is held in the cache.
        /// </summary>
        public readonly PolicySetting<TimeSpan> UserAccountBalanceCacheDuration;

        /// <summary>
        /// Period of time to hold the cache entries describing a quote for a service.
        /// </summary>
        public readonly PolicySetting<TimeSpan> ServiceQuoteDuration;

        /// <summary>
        /// The service provider domain.
        /// </summary>
        public readonly PolicySetting<string> MegaMeetingDomain;

        /// <summary>
        /// The service provider service URL, for guest services.
        /// </summary>
        public readonly PolicySetting<string> MegaMeetingServiceUrl;

        /// <summary>
        /// The service provider service URL, for host services.
        /// </summary>
        public readonly PolicySetting<string> MegaMeetingHostServiceUrl;

        /// <summary>
        /// Login name for the meeting provider
        /// </summary>
        public readonly PolicySetting<string> MegaMeetingUsername;

        /// <summary>
        /// Login password for the meeting provider
        /// </summary>
        public readonly PolicySetting<string> MegaMeetingPassword;

        /// <summary>
        /// Testing operation of provider: Use mock provider.
        /// </summary>
        public readonly PolicySetting<bool> MegaMeetingTestingMode;

        /// <summary>
        /// Testing operation of provider, on image server: override primary service url, so messages are sent to a local proxy.
        /// </summary>
        public readonly PolicySetting<string> MegaMeetingTestingHostServiceUrl;

        /// <summary>
        /// Testing operation of provider, on image server: override primary XML file, so usage messages come from here.
        /// </summary>
        public readonly PolicySetting<string> MegaMeetingTestingUsageXML;

        /// <summary>
        /// The buffer in minutes which occurs between the start of a booking and the start of the megameeting.
        /// </summary>
        public readonly PolicySetting<TimeSpan> MeetingBuildUpBuffer;

        /// <summary>
        /// The buffer in minutes which occurs between the expected start of a booking and the time at which the systems should halt the build up of a session and be in real-time connection with the provider.
        /// </summary>
        public readonly PolicySetting<TimeSpan> MeetingOpenStateBuffer;

        /// <summary>
        /// The buffer in minutes in a respective meeting: When to stop polling a meeting in the CLOSED state.
        /// </summary>
        public readonly PolicySetting<TimeSpan> MeetingCloseStateBuffer;

        /// <summary>
        /// The buffer in minutes in a respective meeting: When to stop polling a meeting.
        /// </summary>
        public readonly PolicySetting<TimeSpan> MeetingTearDownBuffer;

        /// <summary>
        /// The PayPal gateway URL.
        /// </summary>
        public readonly PolicySetting<string> PayPalUrl;

        /// <summary>
        /// The PayPal IPN verify handler.
        /// </summary>
        public readonly PolicySetting<string> PayPalIPNVerifyUrl;

        /// <summary>
        /// The IPN listener handler we hand off to PayPal.
        /// </summary>
        public readonly PolicySetting<string> PayPalIPNListenerUrl;


        /// <summary>
        /// The PayPal Merchant Account for EUR transfers.
        /// </summary>
        public readonly PolicySetting<string> PayPalMerchantAccountEUR;

        /// <summary>
        /// The PayPal Merchant Account for GBP transfers.
        /// </summary>
        public readonly PolicySetting<string> PayPalMerchantAccountGBP;

        /// <summary>
        /// The PayPal Merchant Account for USD transfers.
        /// </summary>
        public readonly PolicySetting<string> PayPalMerchantAccountUSD;

        /// <summary>
        /// auth.smtpMethod
        /// </summary>
        public readonly PolicySetting<string> SmtpSendMode;

        /// <summary>
        /// host
        /// </summary>
        public readonly PolicySetting<string> SmtpHost;

        /// <summary>
        /// port
        /// </summary>
        public readonly PolicySetting<int> SmtpPort;

        /// <summary>
        /// pickupDirectory
        /// </summary>
        public readonly PolicySetting<string> SmtpPickupDirectory;

        /// <summary>
        /// auth.smtpAuth 
        /// </summary>
        public readonly PolicySetting<string> SmtpAuthenticationMode;

        /// <summary>
        /// auth.loginDomain
        /// </summary>
        public readonly PolicySetting<string> SmtpDomain;

        /// <summary>
        /// auth.loginName
        /// </summary>
        public readonly PolicySetting<string> SmtpUsername;

        /// <summary>
        /// auth.password
        /// </summary>
        public readonly PolicySetting<string> SmtpPassword;

        /// <summary>
        /// The email address to send notifications of PayPal POST transactions to.
        /// </summary>
        public readonly PolicySetting<string> PayPalUploadFileRecipients;

        /// <summary>
        /// How long before an event handler will begin processing the fact that a class has commenced.
        /// </summary>
        public readonly PolicySetting<TimeSpan> ShedulerTimeInAdvance;

        /// <summary>
        /// LinkedIn configuration.
        /// </summary>
        public readonly PolicySetting<string> LinkedInConsumerKey;

        /// <summary>
        /// LinkedIn configuration.
        /// </summary>
        public readonly PolicySetting<string> LinkedInConsumerSecret;

        /// <summary>
        /// Whether PayPal runs in test mode.
        /// </summary>
        public readonly PolicySetting<bool> PayPalTestMode;
    }
}
