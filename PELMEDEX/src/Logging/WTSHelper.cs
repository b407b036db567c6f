/*
 * Reads details of the current Terminal Services session through P/Invoke into Wtsapi32. It
 * returns either the window station name or the numeric session id. Each getter asks
 * WTSQuerySessionInformation for one information class on the current server and session, reads
 * the unmanaged buffer it gets back, and releases that buffer with WTSFreeMemory in a finally
 * block. Exceptions are swallowed, so the name falls back to an empty string and the id falls back
 * to -1.
 */
using System;
using System.Runtime.InteropServices;

namespace PELMEDEX.Logging
{	
	[CLSCompliant(false)] 
	public class WTSHelper
	{
		public static IntPtr    WTS_CURRENT_SERVER_HANDLE = IntPtr.Zero;
		public const int	WTS_CURRENT_SESSION = -1;
		/// <summary>
		/// Members take implicit values from 0 upward, and the native call receives them as those
		/// integers. Inserting or reordering members changes which information is requested.
		/// </summary>
		public enum WTSInfoClass 
		{
			WTSInitialProgram,
			WTSApplicationName,
			WTSWorkingDirectory,
			WTSOEMId,
			WTSSessionId,
			WTSUserName,
			WTSWinStationName,
			WTSDomainName,
			WTSConnectState,
			WTSClientBuildNumber,
			WTSClientName,
			WTSClientDirectory,
			WTSClientProductId,
			WTSClientHardwareId,
			WTSClientAddress,
			WTSClientDisplay,
			WTSClientProtocolType
		}

		[DllImport("Wtsapi32.dll")]
		public static extern bool WTSQuerySessionInformation(
			System.IntPtr hServer, 
			int sessionId, 
			WTSInfoClass wtsInfoClass, 
			out System.IntPtr ppBuffer, 
			out uint pBytesReturned);

		[DllImport("wtsapi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=false)]
		public static extern void WTSFreeMemory(System.IntPtr memory);

		public static string GetWindowStationName()
		{
			IntPtr buffer = IntPtr.Zero;
			uint bytesReturned;
			string sessionWindowStationName=String.Empty;

			try 
			{ 
				WTSQuerySessionInformation(
					WTS_CURRENT_SERVER_HANDLE, 
					WTS_CURRENT_SESSION,
					WTSInfoClass.WTSWinStationName, 
					out buffer, 
					out bytesReturned);

				// The buffer is read as an ANSI string, which matches the default ANSI marshalling
				// of the DllImport above.
				sessionWindowStationName=Marshal.PtrToStringAnsi(buffer);
			}
			catch
			{
			}
			finally
			{
				// This runs whether or not the query or the read throws, so the native buffer is
				// released on every path.
				WTSFreeMemory(buffer);
				buffer=IntPtr.Zero;
			}

			return sessionWindowStationName;
		}

		
		public static int GetSessionID()
		{
			IntPtr buffer = IntPtr.Zero;
			uint bytesReturned;
			int sessionID=-1;
			
			try
			{
				WTSQuerySessionInformation(
					WTS_CURRENT_SERVER_HANDLE, 
					WTS_CURRENT_SESSION, 
					WTSInfoClass.WTSSessionId, 
					out buffer, 
					out bytesReturned);

				// For WTSSessionId the buffer holds a 32-bit integer, which is read straight from
				// unmanaged memory.
				sessionID= Marshal.ReadInt32(buffer);
			}
			catch
			{
			}
			finally
			{
				WTSFreeMemory(buffer);
				buffer=IntPtr.Zero;
			}

			return sessionID;
		}

	}
}
