/*
 * Sends a numbered command and an input value to an MSHTML document through
 * IOleCommandTarget.Exec. Execute checks the document argument and hands off to IOleCommandExec.
 * The unmanaged command-group GUID and input VARIANT are allocated there and freed in a finally
 * block. Failures are written to the trace and do not reach the caller.
 */
using System;
using System.Runtime.InteropServices;
using PELMEDEX.Interop.Windows;
using mshtml;

namespace PELMEDEX.Windows.Forms.Html
{
    internal static class InternalExecCommand
    {
        public static void Execute(object htmlDomDocument, uint commandId, uint promptUser, object parameterIn, object parameterOut)
        {
            // Only a null document is rejected here; a document of the wrong type makes the
            // private method return false.
            Guard.ArgumentNotNull(htmlDomDocument, "htmlDomDocument");

            IOleCommandExec(commandId, promptUser, parameterIn, htmlDomDocument);
        }
        #region PrivateMembers

        /// <summary>
        /// Attempts to execute a command through IOleCommandExec interface, primarily to get access to the 
        /// options dialog for the HTML editor.
        /// </summary>
        private static bool IOleCommandExec(uint commandId, uint promptUser, object parameterIn, object htmlDomDocument)
        {
            IOleCommandTarget oleCommand = null;
            IntPtr pCmdGuid = IntPtr.Zero;
            bool succeeded = false;
            IntPtr inVariant = IntPtr.Zero;


            try
            {
                // The command id is read within this command group, which Exec takes as a pointer.
                Guid commandGroupGuid = new Guid("DE4BA900-59CA-11CF-9592-444553540000");
                byte[] guidBytes = commandGroupGuid.ToByteArray();
                // The 16 bytes of the GUID are copied into task memory so that a native pointer
                // can be passed.
                pCmdGuid = Marshal.AllocCoTaskMem(guidBytes.Length * 2);
                Marshal.Copy(guidBytes, 0, pCmdGuid, guidBytes.Length);
                IHTMLDocument2 document = null;

                document = htmlDomDocument as IHTMLDocument2;

                if (document == null)
                {
                    return false;
                }

                //Exec command using CommandTarget.
                oleCommand = document as IOleCommandTarget;

                if (oleCommand == null)
                {
                    return false;
                }

                // The managed input value is turned into a native VARIANT so Exec can read it.
                inVariant = Marshal.AllocCoTaskMem(1024);
                Marshal.GetNativeVariantForObject(parameterIn, inVariant);

                // Exec returns an HRESULT, and only 0 (S_OK) counts as success. No output VARIANT
                // is passed.
                succeeded = oleCommand.Exec(pCmdGuid, commandId, promptUser, inVariant, IntPtr.Zero) == 0;
            }

            catch (Exception ex)
            {
                TraceTopics.HTMLEditor.exception(ex, "Failed to execute command:{} with parameter:{}", commandId, parameterIn);
            }

            finally
            {
                // Release or free memory to avoid memory Leaks
                if (pCmdGuid != IntPtr.Zero)
                {
                    // The finally block also runs on the early returns and after exceptions, so
                    // both buffers are freed on every path.
                    Marshal.FreeCoTaskMem(pCmdGuid);
                    pCmdGuid = IntPtr.Zero;
                }

                if (inVariant != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(inVariant);
                    inVariant = IntPtr.Zero;
                }
            }

            return succeeded;
            
        }
        #endregion PrivateMembers
    }

}
