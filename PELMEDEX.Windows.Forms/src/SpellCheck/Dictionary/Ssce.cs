using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace PELMEDEX.Windows.Forms.SpellCheck.Dictionary
{
  /// <summary>
  /// SSCE context for managing C# references to an unmanaged SSCE engine.
  /// </summary>
  public class Ssce
  {
    /// <summary>
    /// SSCE max word size
    /// </summary>
    public const short MAX_WORD_SZ = 81;

    /// <summary>
    /// Word checking OK result
    /// </summary>
    public const short OK_RSLT = 0;
    /// <summary>
    /// Word checking result 
    /// </summary>
    public const short MISSPELLED_WORD_RSLT = 1;
    /// <summary>
    /// Word checking result 
    /// </summary>
    public const short AUTO_CHANGE_WORD_RSLT = 2;
    /// <summary>
    /// Word checking result 
    /// </summary>
    public const short CONDITIONALLY_CHANGE_WORD_RSLT = 4;
    /// <summary>
    /// Word checking result 
    /// </summary>
    public const short UNCAPPED_WORD_RSLT = 8;
    /// <summary>
    /// Word checking result 
    /// </summary>
    public const short MIXED_CASE_WORD_RSLT = 16;
    /// <summary>
    /// Word checking result 
    /// </summary>
    public const short MIXED_DIGITS_WORD_RSLT = 32;
    /// <summary>
    /// Word checking result 
    /// </summary>
    public const short END_OF_BLOCK_RSLT = 64;
    /// Word checking result 
    public const short END_OF_TEXT_RSLT = END_OF_BLOCK_RSLT;
    /// <summary>
    /// Word checking result 
    /// </summary>
    public const short DOUBLED_WORD_RSLT = 128;

    #region SSCE_ActiveX_CPP_API : C# declarations
    /// <summary>
    /// Set key for encoded ssce.dll
    /// </summary>
    [DllImport(@"ssce5432", EntryPoint = "SSCE_SetKey")]
    static public extern short SetKey(uint key);
    /// <summary>
    /// Get the registry tree name
    /// </summary>
    /// <param name="regTreeName"></param>
    /// <param name="regTreeNameSz"></param>
    [DllImport(@"ssce5432", EntryPoint = "SSCE_GetRegTreeName")]
    static public extern void GetRegTreeName(IntPtr regTreeName, ushort regTreeNameSz);
    /// <summary>
    /// Set the registry tree name
    /// </summary>
    /// <param name="strName"></param>
    /// <returns></returns>
    [DllImport(@"ssce5432", EntryPoint = "SSCE_SetRegTreeName", CharSet=CharSet.Ansi)]
    static public extern short SetRegTreeName(string strName);
    /// <summary>
    /// Get the string table name
    /// </summary>
    /// <param name="regTableName"></param>
    /// <param name="regTableNameSz"></param>
    [DllImport(@"ssce5432", EntryPoint = "SSCE_GetStringTableName")]
    static public extern void GetStringTableName(IntPtr regTableName, ushort regTableNameSz);
    /// <summary>
    /// Set the string table name
    /// </summary>
    /// <param name="strName">New name</param>
    /// <returns></returns>
    [DllImport(@"ssce5432", EntryPoint = "SSCE_SetStringTableName", CharSet = CharSet.Ansi)]
    static public extern short SetStringTableName(string strName);
    /// <summary>
    /// Check word against SSCE data
    /// </summary>
    /// <param name="sid"></param>
    /// <param name="word"></param>
    /// <param name="pOtherWord"></param>
    /// <param name="otherWordSz"></param>
    /// <returns></returns>
    [DllImport(@"ssce5432", EntryPoint = "SSCE_CheckWord", CharSet = CharSet.Ansi)]
    static public extern short CheckWord(short sid, string word, IntPtr pOtherWord, short otherWordSz);
    /// <summary>
    /// Get suggestions for a misspelled word against SSCE data
    /// </summary>
    /// <param name="sid"></param>
    /// <param name="word"></param>
    /// <param name="depth"></param>
    /// <param name="suggBfr"></param>
    /// <param name="suggBfrSz"></param>
    /// <param name="scores"></param>
    /// <param name="scoreSz"></param>
    /// <returns></returns>
    [DllImport(@"ssce5432", EntryPoint = "SSCE_Suggest", CharSet=CharSet.Ansi)]
    static public extern short Suggest(short sid, string word, short depth, IntPtr suggBfr, int suggBfrSz, IntPtr scores, short scoreSz);
    /// <summary>
    /// Get minimum depth to search for spelling suggestions
    /// </summary>
    /// <returns></returns>
    [DllImport(@"ssce5432", EntryPoint = "SSCE_GetMinSuggestDepth")]
    static public extern short GetMinSuggestDepth();

    #endregion

    /// <summary>
    /// Set language registry entry.  Default to English.
    /// </summary>
    public static void SetLanguage()
    {
      // The native getters write ANSI text into a caller-owned buffer of 255 bytes, which is freed
      // right after copying.
      string strTemp = string.Empty;
      IntPtr regTreeName = Marshal.AllocHGlobal(255);
      GetRegTreeName(regTreeName, 255);
      strTemp = Marshal.PtrToStringAnsi(regTreeName);
      Marshal.FreeHGlobal(regTreeName);

      // An empty registry tree name means none is set, so a default path is written.
      if (strTemp.Length == 0)
        SetRegTreeName(@"Software\Wintertree\Ssce");

      string strLanguage = string.Empty;
      // strLanguage starts empty, so English is always chosen.
      if (strLanguage.Length == 0)
        strLanguage = "English";

      strTemp = string.Empty;
      IntPtr rtNameTable = Marshal.AllocHGlobal(255);
      GetStringTableName(rtNameTable, 255);
      strTemp = Marshal.PtrToStringAnsi(rtNameTable);
      Marshal.FreeHGlobal(rtNameTable);

      // The comparison ignores case under the invariant culture; the table name is only written
      // when it differs.
      if (string.Compare(strTemp, strLanguage, true, CultureInfo.InvariantCulture) != 0)
      {
        SetStringTableName(strLanguage);
      }
    }
  }
}
