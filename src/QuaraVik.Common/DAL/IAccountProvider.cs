/*
 * Declares the storage contract for money accounts. It covers creating accounts and linking them
 * to users or companies, reading state and entries, creating and settling transactions, and
 * setting funds aside. It also tracks PayPal upload sets and their confirmations. Every member
 * returns a ServiceResponse and passes data back only through out parameters.
 */
using System;
using System.Collections.Generic;
using QuaraVik.Common.Accounts;

namespace QuaraVik.Common.DAL
{
    public interface IAccountProvider
    {
        /// <summary>
        /// The account and both backlink methods take the same AccountDefinition. The backlink
        /// methods add only the owner, as a UserIdentifier or a CompanyIdentifier.
        /// </summary>
        ServiceResponse FinancialAccountCreate(AccountDefinition account);
        ServiceResponse UserAccountBacklinkCreate(UserIdentifier userID, AccountDefinition account);
        ServiceResponse CompanyAccountBacklinkCreate(CompanyIdentifier companyID, AccountDefinition account);

        ServiceResponse GetAccountState(AccountIdentifier accountID, out AccountState result);

        ServiceResponse GetUserAccountSet(UserIdentifier userID, out UserAccountSet result);
        ServiceResponse GetCompanyAccountSet(CompanyIdentifier companyID, out CompanyAccountSet result);

        /// <summary>
        /// The created transaction comes back through the out parameter. ConfirmTransaction and
        /// CommitTransaction then need only its TransactionIdentifier, and CommitTransaction takes
        /// TransactionRules again.
        /// </summary>
        ServiceResponse CreateTransaction(TransactionDefinition definition, TransactionCreateMode createMode, TransactionRules rules, out AccountTransaction transaction);
        ServiceResponse ConfirmTransaction(TransactionIdentifier transactionID);
        ServiceResponse CommitTransaction(TransactionIdentifier transactionID, TransactionRules rules);

        ServiceResponse SetEntryReferences(TransactionIdentifier transactionID, IEnumerable<ITransactionEntryReference> references);

        ServiceResponse GetTransaction(TransactionIdentifier transactionID, out AccountTransaction result);
        ServiceResponse SearchEntries(AccountEntrySearchFilter filter, out AccountEntrySearchResult result);

        /// <summary>
        /// AllocateFunds is keyed by account, but DeallocateFunds takes only an
        /// AllocatedFundsIdentifier, so releasing funds needs that identifier rather than the
        /// account.
        /// </summary>
        ServiceResponse AllocateFunds(AccountIdentifier accountID, AllocatedFunds allocatedFunds);
        ServiceResponse DeallocateFunds(AllocatedFundsIdentifier allocatedFundsID);

        ServiceResponse SetMoneyDownload(MoneyDownload moneyDownload, out BigIdentifier moneyDownloadID);
        /// <summary>
        /// Funds come back as decimal, which keeps base-10 amounts such as 0.10 exact, unlike
        /// double.
        /// </summary>
        ServiceResponse GetAvailableFunds(AccountIdentifier accountID, out decimal availableFunds);

        ServiceResponse CreatePayPalUploadSet(out int payPalUploadSetID);
        /// <summary>
        /// The three GetPayPalUploadSet overloads select a set by currency and set number, by set
        /// number alone, or by date and currency. The compiler picks the overload from the argument
        /// types.
        /// </summary>
        ServiceResponse GetPayPalUploadSet(CurrencyCode currencyCode, int payPalUploadSetID, out PayPalUploadFile payPalUploadFile);
        ServiceResponse SearchPayPalUploadSets(DateTime startTime, DateTime endTime, out List<PayPalUploadFileSet> payPalUploadFileSets);
        ServiceResponse GetPayPalUploadSet(int payPalUploadSetID, out PayPalUploadFile payPalUploadFile);
        ServiceResponse GetPayPalUploadSet(DateTime date, CurrencyCode currencyCode, out PayPalUploadFile payPalUploadFile);
        ServiceResponse GetPayPalUploadFileConfirmationEntrys(int payPalUploadSetID, out List<PayPalUploadFileConfirmationEntry> entrys);

        ServiceResponse ConfirmPayPalUploadSet(int payPalUploadSetID, List<PayPalUploadFileEntry> entries);

        ServiceResponse MoneyDownloadAudit(BigIdentifier moneyDownloadID,out bool audit);

        ServiceResponse GetMoneyDownloadEntrys(IList<PayPalUploadFileEntryIdentifier> Ids, out List<MoneyDownload> moneyDownloadEntrys);

        ServiceResponse GetMoneyDownload(BigIdentifier moneyDownloadID,out MoneyDownload moneyDownloadEntry);

        ServiceResponse SearchPayPalConfirmationSets(DateTime startTime, DateTime endTime, out List<PayPalConfirmationSet> confirmationSets);
        /// <summary>
        /// Fetching, confirming and rejecting upload entries all take the same list of
        /// PayPalUploadFileEntryIdentifier.
        /// </summary>
        ServiceResponse GetPayPalUploadEntrys(IList<PayPalUploadFileEntryIdentifier> Ids, PayPalConfirmationType type, out IList<PayPalUploadFileEntry> entrys);
        ServiceResponse ConfirmPayPalUploadEntries(IList<PayPalUploadFileEntryIdentifier> Ids);
        ServiceResponse RejectPayPalUploadEntries(IList<PayPalUploadFileEntryIdentifier> Ids);
        ServiceResponse SearchPayPalDownloadedEntries(DownloadedPayPalEntriesSearchFilter filter, out DownloadedPayPalEntriesSearchResult result);

        ServiceResponse PopulatePendingAccountEntry(AccountTransaction transaction, TransactionRules rules);

        ServiceResponse AccountEntryTypeUpdate(TransactionIdentifier transactionId,TransactionEntryType entryType);
    }
}
