/*
 * Declares invoice storage: create, search, fetch by identifier, get the next invoice number for a
 * company, and get the provider-to-seeker invoice ID for an invoice and schedule item.
 */
namespace QuaraVik.Common.DAL
{
    public interface IInvoiceProvider
    {
        ServiceResponse CreateInvoice(Invoice invoice);
        ServiceResponse Search(InvoiceSearchFilter filter, out InvoiceSearchResult result);

        ServiceResponse GetInvoice(InvoiceIdentifier invoiceID, out Invoice result);

        ServiceResponse GetNextInvoiceNumber(CompanyIdentifier companyID, out string result);

        ServiceResponse GetProviderToSeekerInvoiceId(InvoiceIdentifier invoiceID, long scheduleItemID, out string result);
    }
}
