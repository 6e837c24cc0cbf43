namespace QuaraVik.TaskQueue {
    /// <summary>
    /// <para>
    /// Defines the different message types that pass through
    /// the Queueing system.
    /// </para>
    /// </summary>
    public enum QueuedItemType {
        /// <summary>
        /// Generic typically means no data is associated with the packet.
        /// </summary>
        Generic = 0,
        /// <summary>
        /// Used to send a packet to the web service to find out if our email is already taken
        /// </summary>
        SendRegisterUser = 1,
        /// <summary>
        /// Automatically register the user and place them as a "Community Member" in the system.
        /// </summary>
        RegisterUser = 2,
        /// <summary>
        /// Used to effectively delete a separate list of personId's that were
        /// created through instances
        /// </summary>
        DropResourceInstances = 3,
        /// <summary>
        /// Used to load or update a person in the local database based 
        /// on an interested interchange query
        /// </summary>
        PropagatePerson = 4,
        /// <summary>
        /// Used to load or update a resource in the local database based 
        /// on an interested interchange query
        /// </summary>
        PropagateResource = 5,
        ReportAbuse = 6,
        /// <summary>
        /// Used to create an invoice
        /// </summary>
        CommitPayPalTransaction = 7,
        /// <summary>
        /// Used to verify an interchange query check with a grace period
        /// </summary>
        DelayedTransaction = 8,
        /// <summary>
        /// Sends a request to the web service to create a MegaMeeting
        /// if the web servce notices the need for one
        /// </summary>
        CreateMegaMeeting = 9,
        /// <summary>
        /// handles an appointment service request
        /// </summary>
        ServiceAppointmentRequest = 10,
        /// <summary>
        /// handles an appointment confirm request
        /// </summary>
        ConfirmAppointment =11,
        /// <summary>
        /// handles an appointment decline request
        /// </summary>
        DeclineAppointment = 12,
        /// <summary>
        /// handles an appointment cancel request
        /// </summary>
        CancelAppointment = 13,
        /// <summary>
        /// Gets an audited meeting and checks the users in it to
        /// determine payouts
        /// </summary>
        ProcessAuditedMeeting = 14,
        /// <summary>
        /// For each person in a meeting we need to determine if they should			        
        /// payout or not
        /// </summary>
        ProcessMeetingAttendee = 15,
        /// <summary>
        /// Check to see if there were any no cancel recurring apppointments in a recurring appointment
        /// or if there was one appointment that started an appointment 20 minutes prior to now
        /// </summary>
        AppointmentFinalizer = 16,
        /// <summary>
        /// Sends a meeting to the mail subsystem asking for emails to be sent about opening up the meeting.
        /// </summary>
        SendJoinMeetingMail = 17,
        /// <summary>
        /// Sends a tickertape information to the mail subsytem
        /// for delivery
        /// </summary>
        SendTickertapeMail = 18,
        /// <summary>
        /// request to reset a password of the specified person
        /// </summary>
        ResetPassword = 19,
        /// <summary>
        /// Checks to see if feedback is needed for users that recently attended an appointment.
        /// </summary>
        FeedbackRequired = 20,
        /// <summary>
        /// called by the Message Attachment facility to move a file to the web server when an email
        /// is created in the old way. Attempting to phase out this mechanism from use.
        /// </summary>
        OldMessageAttachment = 21,
        /// <summary>
        /// Sends data to WS to move a provider to the web server.
        /// </summary>
        BecomeProvider = 22,
        /// <summary>
        /// Attempts to grab a file from PayPal.
        /// </summary>
        DownloadPayPalFile = 23,
        /// <summary>
        /// Kick off of the money download appointment auditsing process.
        /// </summary>
        MoneyDownload = 24,
        /// <summary>
        /// Called by <see cref="MoneyDownload"/> to process the MoneyDownload in its entirety
        /// based on the values in the database.
        /// </summary>
        MoneyDownloadAudit = 25,
        /// <summary>
        /// Every member is pinned to an explicit number, running one apart from Generic = 0 through
        /// 36. Reordering lines therefore changes nothing. Renumbering a member changes which name
        /// an existing integer converts to. Because Generic holds 0, it is also what
        /// default(QueuedItemType) and any unassigned field of this type yield.
        /// </summary>
        ReturnMoneyDownload = 26,
        RequestService = 27,
        WantedLinkService = 28,
        MatchNotifyMe = 29,
        RequestServicApprove = 30,
        ExpireAppointment = 31,
        NotifyMeetingStart = 32,
        DbTimeWarning = 33,
        MoneyDownloadConfirmation = 34,
        DelayedDbTimeLoding = 35,
        SendProviderFriendlyUrlMail = 36,
        /// <summary>
        /// The value 40 leaves 37, 38 and 39 unassigned. Casting one of those integers to
        /// QueuedItemType still compiles and runs, but it matches no member, and Enum.IsDefined
        /// returns false for it. A new member may take a gap number or 41 and up. Reusing a taken
        /// number would not fail the build; it would quietly make two names aliases of one value.
        /// </summary>
        UserMessage = 40,        
    }
}
