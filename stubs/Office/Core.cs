// Stand-in for the Microsoft.Office.Core ribbon types that the add-in uses. Office is not on
// these machines; the host program in stubs/Excel implements IRibbonUI and IRibbonControl and
// hands them to the ribbon's callbacks, as Office does.
namespace Microsoft.Office.Core
{
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    public interface IRibbonUI
    {
    }

    public interface IRibbonControl
    {
    }
}
