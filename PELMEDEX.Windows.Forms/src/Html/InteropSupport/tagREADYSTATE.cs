/*
 * COM ready-state values, numbered 0 through 4 from uninitialized to complete.
 */
namespace PELMEDEX.Windows.Forms.Html.InteropSupport
{
    public enum tagREADYSTATE
    {
        READYSTATE_UNINITIALIZED = 0,
        READYSTATE_LOADING,
        READYSTATE_LOADED,
        READYSTATE_INTERACTIVE,
        READYSTATE_COMPLETE,
    }
}
