/*
 * Names of the 26 data elements of ISO 28560-2, indexed by their OID; index 0 is unused. These
 * names are the keys of TagDataModel.Elements.
 */
namespace TagWatch;

public static class NisoField
{
    public static readonly string[] ByOid =
    {
        "",
        "Primary item identifier",
        "Content parameter",
        "Owner institution (ISIL)",
        "Set information",
        "Type of usage",
        "Shelf location",
        "ONIX media format",
        "MARC media format",
        "Supplier identifier",
        "Order number",
        "ILL borrowing institution (ISIL)",
        "ILL borrowing transaction number",
        "GS1 product identifier",
        "Alternative unique item identifier",
        "Local data A",
        "Local data B",
        "Title",
        "Product identifier local",
        "Media format (other)",
        "Supply chain stage",
        "Supplier invoice number",
        "Alternative item identifier",
        "Alternative owner institution",
        "Subsidiary of an owner institution",
        "Alternative ILL borrowing institution",
        "Local data C",
    };
}
