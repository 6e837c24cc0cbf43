// Stand-in for SQL Server: part of the in-memory QuaraVik.SqlServer assembly that replaces the SQL Server data access layer
// here. Its tables are plain public collections that the tests and the example fill; it is not the real database code.

using System;
using System.Collections.Generic;
using QuaraVik.Common;
using QuaraVik.Common.Accounts;
using QuaraVik.Common.DAL;

namespace QuaraVik.SqlServer
{
    /// <summary>
    /// Account states and the account sets of users and companies.
    /// </summary>
    public class AccountProvider : IAccountProvider
    {
        /// <summary>
        /// Static tables kept in process memory and shared by every AccountProvider instance, where
        /// the SQL Server layer reads database rows.
        /// </summary>
        public static readonly Dictionary<AccountIdentifier, AccountState> AccountStates = new Dictionary<AccountIdentifier, AccountState>();
        public static readonly Dictionary<UserIdentifier, UserAccountSet> UserAccountSets = new Dictionary<UserIdentifier, UserAccountSet>();
        public static readonly Dictionary<CompanyIdentifier, CompanyAccountSet> CompanyAccountSets = new Dictionary<CompanyIdentifier, CompanyAccountSet>();

        public ServiceResponse GetAccountState(AccountIdentifier accountID, out AccountState result)
        {
            // An unknown ID gives DatabaseNotFound and leaves result at its type's default, as
            // Dictionary.TryGetValue sets it.
            return AccountStates.TryGetValue(accountID, out result) ? ServiceResponse.OK : (ServiceResponse)ResponseCode.DatabaseNotFound;
        }

        public ServiceResponse GetUserAccountSet(UserIdentifier userID, out UserAccountSet result)
        {
            return UserAccountSets.TryGetValue(userID, out result) ? ServiceResponse.OK : (ServiceResponse)ResponseCode.DatabaseNotFound;
        }

        public ServiceResponse GetCompanyAccountSet(CompanyIdentifier companyID, out CompanyAccountSet result)
        {
            return CompanyAccountSets.TryGetValue(companyID, out result) ? ServiceResponse.OK : (ServiceResponse)ResponseCode.DatabaseNotFound;
        }

        /// <summary>
        /// From here on each member throws NotImplementedException in this stub instead of reaching
        /// the database, so code under test must not call them.
        /// </summary>
        public ServiceResponse FinancialAccountCreate(AccountDefinition account) => throw new NotImplementedException();
        public ServiceResponse UserAccountBacklinkCreate(UserIdentifier userID, AccountDefinition account) => throw new NotImplementedException();
        public ServiceResponse CompanyAccountBacklinkCreate(CompanyIdentifier companyID, AccountDefinition account) => throw new NotImplementedException();
        public ServiceResponse CreateTransaction(TransactionDefinition definition, TransactionCreateMode createMode, TransactionRules rules, out AccountTransaction transaction) => throw new NotImplementedException();
        public ServiceResponse ConfirmTransaction(TransactionIdentifier transactionID) => throw new NotImplementedException();
        public ServiceResponse CommitTransaction(TransactionIdentifier transactionID, TransactionRules rules) => throw new NotImplementedException();
        public ServiceResponse SetEntryReferences(TransactionIdentifier transactionID, IEnumerable<ITransactionEntryReference> references) => throw new NotImplementedException();
        public ServiceResponse GetTransaction(TransactionIdentifier transactionID, out AccountTransaction result) => throw new NotImplementedException();
        public ServiceResponse SearchEntries(AccountEntrySearchFilter filter, out AccountEntrySearchResult result) => throw new NotImplementedException();
        public ServiceResponse AllocateFunds(AccountIdentifier accountID, AllocatedFunds allocatedFunds) => throw new NotImplementedException();
        public ServiceResponse DeallocateFunds(AllocatedFundsIdentifier allocatedFundsID) => throw new NotImplementedException();
        public ServiceResponse SetMoneyDownload(MoneyDownload moneyDownload, out BigIdentifier moneyDownloadID) => throw new NotImplementedException();
        public ServiceResponse GetAvailableFunds(AccountIdentifier accountID, out decimal availableFunds) => throw new NotImplementedException();
        public ServiceResponse CreatePayPalUploadSet(out int payPalUploadSetID) => throw new NotImplementedException();
        public ServiceResponse GetPayPalUploadSet(CurrencyCode currencyCode, int payPalUploadSetID, out PayPalUploadFile payPalUploadFile) => throw new NotImplementedException();
        public ServiceResponse SearchPayPalUploadSets(DateTime startTime, DateTime endTime, out List<PayPalUploadFileSet> payPalUploadFileSets) => throw new NotImplementedException();
        public ServiceResponse GetPayPalUploadSet(int payPalUploadSetID, out PayPalUploadFile payPalUploadFile) => throw new NotImplementedException();
        public ServiceResponse GetPayPalUploadSet(DateTime date, CurrencyCode currencyCode, out PayPalUploadFile payPalUploadFile) => throw new NotImplementedException();
        public ServiceResponse GetPayPalUploadFileConfirmationEntrys(int payPalUploadSetID, out List<PayPalUploadFileConfirmationEntry> entrys) => throw new NotImplementedException();
        public ServiceResponse ConfirmPayPalUploadSet(int payPalUploadSetID, List<PayPalUploadFileEntry> entries) => throw new NotImplementedException();
        public ServiceResponse MoneyDownloadAudit(BigIdentifier moneyDownloadID,out bool audit) => throw new NotImplementedException();
        public ServiceResponse GetMoneyDownloadEntrys(IList<PayPalUploadFileEntryIdentifier> Ids, out List<MoneyDownload> moneyDownloadEntrys) => throw new NotImplementedException();
        public ServiceResponse GetMoneyDownload(BigIdentifier moneyDownloadID,out MoneyDownload moneyDownloadEntry) => throw new NotImplementedException();
        public ServiceResponse SearchPayPalConfirmationSets(DateTime startTime, DateTime endTime, out List<PayPalConfirmationSet> confirmationSets) => throw new NotImplementedException();
        public ServiceResponse GetPayPalUploadEntrys(IList<PayPalUploadFileEntryIdentifier> Ids, PayPalConfirmationType type, out IList<PayPalUploadFileEntry> entrys) => throw new NotImplementedException();
        public ServiceResponse ConfirmPayPalUploadEntries(IList<PayPalUploadFileEntryIdentifier> Ids) => throw new NotImplementedException();
        public ServiceResponse RejectPayPalUploadEntries(IList<PayPalUploadFileEntryIdentifier> Ids) => throw new NotImplementedException();
        public ServiceResponse SearchPayPalDownloadedEntries(DownloadedPayPalEntriesSearchFilter filter, out DownloadedPayPalEntriesSearchResult result) => throw new NotImplementedException();
        public ServiceResponse PopulatePendingAccountEntry(AccountTransaction transaction, TransactionRules rules) => throw new NotImplementedException();
        public ServiceResponse AccountEntryTypeUpdate(TransactionIdentifier transactionId,TransactionEntryType entryType) => throw new NotImplementedException();
    }
}
