/*
 * Read-only product and database metadata for licensing: product codes and name, database product
 * code, version and script name, plus one untyped extra value.
 */
namespace sessioninterfaces
{
    public interface IChangeReporterProviderLicInfo
    {
        string[] ProductCodes { get;}
        string ProductName { get;}
        int    DB_productCode { get;}
        string ProductCode { get;}
        int    DBversion { get;}
        object ExternalValue { get;}
        string DBScriptName { get;}
    }
}
