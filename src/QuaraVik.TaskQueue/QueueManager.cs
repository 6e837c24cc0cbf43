/*
 * Gives one entry point per kind of back-office task. Most methods build a queued item from their
 * arguments, wrap it with QueuedItemPacket.Create and hand the packet to
 * ProviderFactory.Singleton.QueueProvider.Enqueue, returning the provider's response. Argument
 * checks and item construction run before the try block, so their exceptions reach the caller. Any
 * exception from packet creation or enqueueing is logged through TQLogFacade and reported as
 * ResponseCode.DatabaseNotFound. Two methods set an activation time to defer processing, and the
 * queue identifier returned by the provider is never used.
 */
using System;
using QuaraVik.Common;
using QuaraVik.Common.Security;
using QuaraVik.Common.Accounts;
using QuaraVik.TaskQueue.DAL;
using QuaraVik.TaskQueue.Items;
using QuaraVik.Common.Appointments;

namespace QuaraVik.TaskQueue
{
    /// <summary>
    /// Manages the back-office task queue system.
    /// </summary>
    public static class QueueManager
    {
        /// <summary>
        /// Enqueues a new item to be processed by the system when there is
        /// capacity.
        /// </summary>
        /// <param name="item">The item to queue.</param>
        /// <returns><see cref="ResponseCode"/>.</returns>
        /// <exception cref="ArgumentNullException">When <paramref name="item"/>
        /// is <see langword="null"/>.</exception>
        public static ServiceResponse Enqueue( QueuedItem item )
        {
            // Checked before the try block so the ArgumentNullException reaches the caller instead
            // of being logged and swallowed.
            if ( item == null )
                throw new ArgumentNullException( "item" );

            // Preset result, converted implicitly from ResponseCode; it is returned unchanged when
            // Create or the provider throws, so any exception inside the try, not only a database
            // one, surfaces as DatabaseNotFound.
            ServiceResponse response = ResponseCode.DatabaseNotFound;
            QueuedItemPacket packet = null;

            try
            {
                // Create the packet
                packet = QueuedItemPacket.Create( item );

                // Enqueue.
                QueuedItemIdentifier identifier;
                // The provider's response, success or failure, becomes the return value; the out
                // identifier is required by the call but not read afterwards.
                response = ProviderFactory.Singleton.QueueProvider.Enqueue( packet, out identifier );
            }
            catch ( Exception ex )
            {
                // packet is still null here if Create itself threw, so the log call then receives
                // null; the exception is not rethrown.
                TQLogFacade.LogError( packet, ex );
            }

            return response;
        }

        /// <summary>
        /// Same flow as Enqueue(item), but the packet is given a deferred activation time before it
        /// is enqueued.
        /// </summary>
        public static ServiceResponse Enqueue( QueuedItem item, DateTime activationUtcTime )
        {
            if ( item == null )
                throw new ArgumentNullException( "item" );

            ServiceResponse response = ResponseCode.DatabaseNotFound;
            QueuedItemPacket packet = null;

            try
            {
                // Create the packet
                packet = QueuedItemPacket.Create( item );
                // Assigned after Create, so it replaces any activation time Create set; the value
                // is stored with no conversion, so the caller has to supply UTC as the parameter
                // name states.
                packet.ActivationTime = activationUtcTime;

                // Enqueue.
                QueuedItemIdentifier identifier;
                response = ProviderFactory.Singleton.QueueProvider.Enqueue( packet, out identifier );
            }
            catch ( Exception ex )
            {
                TQLogFacade.LogError( packet, ex );
            }

            return response;
        }

        /// <summary>
        /// Enqueues a money download confirmation task.
        /// </summary>
        /// <param name="token">The confirmation token.</param>
        /// <returns>The outcome.</returns>
        public static ServiceResponse EnqueueMoneyDownloadConfirmation(
            MoneyDownloadConfirmationToken token )
        {
            if ( token == null )
                throw new ArgumentNullException( "token" );

            // Built outside the try, so an exception from the item constructor propagates to the
            // caller instead of being logged; the same holds for every method below that
            // constructs its item before try.
            QueuedMoneyDownloadConfirmation item = new QueuedMoneyDownloadConfirmation( token );
            ServiceResponse response = ResponseCode.DatabaseNotFound;
            QueuedItemPacket packet = null;

            try
            {
                // Create the packet
                packet = QueuedItemPacket.Create( item );

                // Enqueue.
                QueuedItemIdentifier identifier;
                response = ProviderFactory.Singleton.QueueProvider.Enqueue( packet, out identifier );
            }
            catch ( Exception ex )
            {
                TQLogFacade.LogError( packet, ex );
            }

            return response;
        }

        /// <summary>
        /// Enqueues a task to send the user registration mail.
        /// </summary>
        /// <param name="token">The registration token.</param>
        /// <returns>The outcome.</returns>
        public static ServiceResponse EnqueueSendRegisterUser(
            RegistrationToken token )
        {
            if ( token == null )
                throw new ArgumentNullException( "token" );

            QueuedSendRegisterUser item = new QueuedSendRegisterUser( token );
            ServiceResponse response = ResponseCode.DatabaseNotFound;
            QueuedItemPacket packet = null;

            try
            {
                // Create the packet
                packet = QueuedItemPacket.Create( item );

                // Enqueue.
                QueuedItemIdentifier identifier;
                response = ProviderFactory.Singleton.QueueProvider.Enqueue( packet, out identifier );
            }
            catch ( Exception ex )
            {
                TQLogFacade.LogError( packet, ex );
            }

            return response;
        }

        /// <summary>
        /// Enqueues a task to send the join meeting mail.
        /// </summary>
        /// <param name="token">The meeting token.</param>
        /// <returns>The outcome.</returns>
        public static ServiceResponse
            EnqueueSendJoinMeetingMail( JoinMeetingToken token )
        {
            if ( token == null )
                throw new ArgumentNullException( "token" );

            var item = new QueuedSendJoinMeetingMail( token );
            // The explicit cast makes var infer ServiceResponse rather than ResponseCode, so the
            // provider's ServiceResponse can be assigned to it later.
            var response = (ServiceResponse) ResponseCode.DatabaseNotFound;
            QueuedItemPacket packet = null;

            try
            {
                // Create the packet
                packet = QueuedItemPacket.Create( item );

                // Enqueue.
                QueuedItemIdentifier identifier;
                response = ProviderFactory.Singleton.QueueProvider.Enqueue( packet, out identifier );
            }
            catch ( Exception ex )
            {
                TQLogFacade.LogError( packet, ex );
            }

            return response;
        }

        /// <summary>
        /// Enqueues a task to send the provider friendly URL mail.
        /// </summary>
        /// <param name="token">The mail token.</param>
        /// <returns>The outcome.</returns>
        public static ServiceResponse
            EnqueueProviderFriendlyUrlMail( QuaraVik.Common.FriendlyUrl.ProviderFriendlyUrlMailToken token )
        {
            if ( token == null )
                throw new ArgumentNullException( "token" );

            var item = new QueuedProviderFriendlyUrlMail( token );
            var response = (ServiceResponse) ResponseCode.DatabaseNotFound;
            QueuedItemPacket packet = null;

            try
            {
                // Create the packet
                packet = QueuedItemPacket.Create( item );

                // Enqueue.
                QueuedItemIdentifier identifier;
                response = ProviderFactory.Singleton.QueueProvider.Enqueue( packet, out identifier );
            }
            catch ( Exception ex )
            {
                TQLogFacade.LogError( packet, ex );
            }

            return response;
        }

        /// <summary>
        /// A null token is rejected before anything is queued; otherwise it follows the shared
        /// build, package, enqueue and log-on-failure flow.
        /// </summary>
        public static ServiceResponse EnqueueTickertapeMail(
            Common.Tickertape.TickertapeMailToken token )
        {
            if ( token == null )
                throw new ArgumentNullException( "token" );

            var item = new QueuedTickertapeMail( token );
            var response = (ServiceResponse) ResponseCode.DatabaseNotFound;
            QueuedItemPacket packet = null;

            try
            {
                // Create the packet
                packet = QueuedItemPacket.Create( item );

                // Enqueue.
                QueuedItemIdentifier identifier;
                response = ProviderFactory.Singleton.QueueProvider.Enqueue( packet, out identifier );
            }
            catch ( Exception ex )
            {
                TQLogFacade.LogError( packet, ex );
            }

            return response;
        }

        /// <summary>
        /// Takes a plain int set identifier with no validation here, so zero or negative values are
        /// queued as given.
        /// </summary>
        public static ServiceResponse EnqueueDownloadPayPalFile(
            int MoneyDownloadSetID )
        {
            var item = new QueuedDownloadPayPalFile( MoneyDownloadSetID );
            var response = (ServiceResponse) ResponseCode.DatabaseNotFound;
            QueuedItemPacket packet = null;

            try
            {
                // Create the packet
                packet = QueuedItemPacket.Create( item );

                // Enqueue.
                QueuedItemIdentifier identifier;
                response = ProviderFactory.Singleton.QueueProvider.Enqueue( packet, out identifier );
            }
            catch ( Exception ex )
            {
                TQLogFacade.LogError( packet, ex );
            }

            return response;
        }

        /// <summary>
        /// Enqueues a monetary action related to a money download.
        /// </summary>
        /// <param name="actionUserID">The user identifier for the return action.</param>
        /// <param name="amount">The download amount.</param>
        /// <param name="bankAccountNumber">Account number.</param>
        /// <returns><see cref="ResponseCode"/>.</returns>
        public static ServiceResponse EnqueueReturnMoneyDownload(
            UserIdentifier actionUserID,
            CurrencyValue amount,
            string bankAccountNumber,
            BigIdentifier moneyDownloadID,
            AccountIdentifier accountId,
            DateTime transactionTime,
            AccountType accountType )
        {
            // All seven arguments go straight into the item without null or range checks in this
            // method.
            var item = new QueuedReturnMoneyDownload( actionUserID, amount, bankAccountNumber, moneyDownloadID, accountId, transactionTime, accountType );
            var response = (ServiceResponse) ResponseCode.DatabaseNotFound;
            QueuedItemPacket packet = null;

            try
            {
                // Create the packet
                packet = QueuedItemPacket.Create( item );

                // Enqueue.
                QueuedItemIdentifier identifier;
                response = ProviderFactory.Singleton.QueueProvider.Enqueue( packet, out identifier );
            }
            catch ( Exception ex )
            {
                TQLogFacade.LogError( packet, ex );
            }

            return response;
        }

        /// <summary>
        /// Enqueues a monetary action related to a money download.
        /// </summary>
        /// <param name="actionUserID">The user identifier for the action.</param>
        /// <param name="amount">The download amount.</param>
        /// <param name="bankAccountNumber">Account number.</param>
        /// <returns><see cref="ResponseCode"/>.</returns>
        public static ServiceResponse EnqueueMoneyDownloadAudit(
            UserIdentifier actionUserID,
            CurrencyValue amount,
            string bankAccountNumber,
            BigIdentifier moneyDownloadID,
            AccountIdentifier accountId,
            DateTime transactionTime,
            AccountType accountType )
        {
            // Same arguments and flow as EnqueueReturnMoneyDownload, except that the resulting
            // task is deferred.
            var item = new QueuedMoneyDownloadAudit( actionUserID, amount, bankAccountNumber, moneyDownloadID, accountId, transactionTime, accountType );
            var response = (ServiceResponse) ResponseCode.DatabaseNotFound;
            QueuedItemPacket packet = null;

            try
            {
                // Create the packet
                packet = QueuedItemPacket.Create( item );

                // Set 32 day delay to activation
                packet.ActivationTime = DateTime.UtcNow.AddDays( 32.0 );

                // Enqueue.
                QueuedItemIdentifier identifier;
                // ActivationTime was set just above to DateTime.UtcNow.AddDays(32.0), so a packet
                // enqueued now becomes due 32 × 24 = 768 hours later in UTC, regardless of
                // transactionTime.
                response = ProviderFactory.Singleton.QueueProvider.Enqueue( packet, out identifier );
            }
            catch ( Exception ex )
            {
                TQLogFacade.LogError( packet, ex );
            }

            return response;
        }

        /// <summary>
        /// Enqueues a monetary action related to a money download.
        /// </summary>
        /// <param name="actionUserID">The user identifier for the action.</param>
        /// <param name="amount">The download amount.</param>
        /// <param name="bankAccountNumber">Account number.</param>
        /// <returns><see cref="ResponseCode"/>.</returns>
        public static ServiceResponse EnqueueMoneyDownload(
            UserIdentifier actionUserID,
            AccountType accountType,
            DateTime transactionTime,
            CurrencyValue amount,
            string bankAccountNumber )
        {
            // The argument order differs from the return and audit methods: accountType and
            // transactionTime come before amount, and no download or account identifier is passed.
            var item = new QueuedMoneyDownload( actionUserID, accountType, transactionTime, amount, bankAccountNumber );
            var response = (ServiceResponse) ResponseCode.DatabaseNotFound;
            QueuedItemPacket packet = null;

            try
            {
                // Create the packet
                packet = QueuedItemPacket.Create( item );

                // Enqueue.
                QueuedItemIdentifier identifier;
                response = ProviderFactory.Singleton.QueueProvider.Enqueue( packet, out identifier );
            }
            catch ( Exception ex )
            {
                TQLogFacade.LogError( packet, ex );
            }

            return response;
        }

        /// <summary>
        /// Enqueues a task to dissolve the specified resource instance.
        /// </summary>
        /// <param name="resourceInstanceID">The resource instance to dissolve.</param>
        /// <returns><see cref="ResponseCode"/>.</returns>
        /// <exception cref="ArgumentException">When <paramref name="resourceInstanceID"/>
        /// is <see cref="ResourceInstanceIdentifier.Null"/>.</exception>
        public static ServiceResponse
            EnqueueDropResourceInstance( ResourceInstanceIdentifier resourceInstanceID )
        {
            // A null identifier is rejected before the item is created; the batch method below
            // skips such identifiers instead of throwing.
            if ( resourceInstanceID.IsNull )
                throw new ArgumentException( "Argument cannot be ResourceInstanceIdentifier.Null",
                    "resourceInstanceID" );

            var item = new QueuedDropResourceInstance( resourceInstanceID );
            var response = (ServiceResponse) ResponseCode.DatabaseNotFound;
            QueuedItemPacket packet = null;

            try
            {
                // Create the packet
                packet = QueuedItemPacket.Create( item );

                // Enqueue.
                QueuedItemIdentifier identifier;
                response = ProviderFactory.Singleton.QueueProvider.Enqueue( packet, out identifier );
            }
            catch ( Exception ex )
            {
                TQLogFacade.LogError( packet, ex );
            }

            return response;
        }

        /// <summary>
        /// Enqueues a task to dissolve the specified resource instances.
        /// </summary>
        /// <param name="resourceInstanceIDs">The resource instances to dissolve.</param>
        /// <returns><see cref="ResponseCode"/>.</returns>
        /// <exception cref="ArgumentNullException">When <paramref name="resourceInstanceIDs"/>
        /// is <see langword="null"/>.</exception>
        public static ServiceResponse
            EnqueueDropResourceInstances( ResourceInstanceIdentifier[] resourceInstanceIDs )
        {
            // Only a null array throws; entries equal to ResourceInstanceIdentifier.Null are
            // skipped rather than rejected.
            if ( resourceInstanceIDs == null )
                throw new ArgumentNullException( "resourceInstanceID" );

            // Starts as OK, so an empty array enqueues nothing and reports success.
            ServiceResponse response = ServiceResponse.OK;
            // The condition stops at the first response whose IsValid is false and returns it, and
            // nothing here removes items already queued; with IDs [a, Null, b], Null is skipped
            // and b is tried only if a's response is valid.
            for ( int n = 0; response.IsValid && ( n < resourceInstanceIDs.Length ); n++ )
            {
                var resourceInstanceID = resourceInstanceIDs[n];
                if ( !resourceInstanceID.IsNull )
                {
                    response = EnqueueDropResourceInstance( resourceInstanceID );
                }
            }

            // OK when the array is empty or every ID is null; otherwise the response of the last
            // attempted enqueue.
            return response;
        }

        /// <summary>
        /// Both a person and a non-null UserID are required; both checks throw before the item is
        /// built, unlike provider errors, which are only logged.
        /// </summary>
        public static ServiceResponse EnqueuePropagatePerson( IApplicationPerson person )
        {
            if ( person == null )
                throw new ArgumentNullException( "person" );
            if ( person.UserID.IsNull )
                throw new ArgumentException( "Argument cannot have ApplicationUserIdentifier.Null", "person" );

            var item = new QueuedPropagatePerson( person );
            var response = (ServiceResponse) ResponseCode.DatabaseNotFound;
            QueuedItemPacket packet = null;

            try
            {
                // Create the packet
                packet = QueuedItemPacket.Create( item );

                // Enqueue.
                QueuedItemIdentifier identifier;
                response = ProviderFactory.Singleton.QueueProvider.Enqueue( packet, out identifier );
            }
            catch ( Exception ex )
            {
                TQLogFacade.LogError( packet, ex );
            }

            return response;
        }

        /// <summary>
        /// instance goes into the item without a null check here, together with entityVersion as
        /// given.
        /// </summary>
        public static ServiceResponse EnqueuePropagateResource(
            ResourceInstance instance, long entityVersion )
        {
            var item = new QueuedPropagateResource( instance, entityVersion );
            var response = (ServiceResponse) ResponseCode.DatabaseNotFound;
            QueuedItemPacket packet = null;

            try
            {
                // Create the packet
                packet = QueuedItemPacket.Create( item );

                // Enqueue.
                QueuedItemIdentifier identifier;
                response = ProviderFactory.Singleton.QueueProvider.Enqueue( packet, out identifier );
            }
            catch ( Exception ex )
            {
                TQLogFacade.LogError( packet, ex );
            }

            return response;
        }

        /// <summary>
        /// Wraps the transaction identifier and rules into a queued item with no argument
        /// validation; failures from packaging or the provider come back as DatabaseNotFound.
        /// </summary>
        public static ServiceResponse EnqueueDelayedTransactionHandler(
            TransactionIdentifier transactionID, TransactionRules rules )
        {
            var item = new QueuedDelayedTransaction( transactionID, rules );
            var response = (ServiceResponse) ResponseCode.DatabaseNotFound;
            QueuedItemPacket packet = null;

            try
            {
                // Create the packet
                packet = QueuedItemPacket.Create( item );

                // Enqueue.
                QueuedItemIdentifier identifier;
                response = ProviderFactory.Singleton.QueueProvider.Enqueue( packet, out identifier );
            }
            catch ( Exception ex )
            {
                TQLogFacade.LogError( packet, ex );
            }

            return response;
        }
    }
}
