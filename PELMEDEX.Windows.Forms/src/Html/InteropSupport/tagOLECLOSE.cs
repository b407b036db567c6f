/*
 * Option values for closing an OLE object, numbered from 0 in order.
 */
namespace PELMEDEX.Windows.Forms.Html.InteropSupport
{
    public enum tagOLECLOSE
    {
        OLECLOSE_SAVEIFDIRTY = 0,
        OLECLOSE_NOSAVE,
        OLECLOSE_PROMPTSAVE,
    }
}
