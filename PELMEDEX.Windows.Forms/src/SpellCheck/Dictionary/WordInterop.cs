using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using PELMEDEX.Diagnostics;

namespace PELMEDEX.Windows.Forms.SpellCheck.Dictionary
{
  /// <summary>
  /// Class for handling interop of Microsoft Word spell checks
  /// </summary>
  public class WordInterop
  {
    #region Disp_Base
    /// <summary>
    /// Base class for COM objects.
    /// </summary>
    public class Disp_Base : IDisposable // Base class for calling COM dispatch interface objects.
    {
      /// <summary>
      /// Disp_Base Type
      /// </summary>
      protected Type m_type;
      /// <summary>
      /// Disp_Base Object
      /// </summary>
      protected object m_Object; // Need handle access to underlying object for methods that take objects as parameters.

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="Obj">Object</param>
      public Disp_Base(object Obj)
      {
        // Every wrapper needs a live COM object, since all late-bound calls go through m_Object.
        if (Obj == null)
        {
          throw new Exception("Bad object passed in to Disp_Base constructor.  It is null!");
        }

        // The runtime type is kept so InvokeMember can dispatch by name through IDispatch.
        m_type = Obj.GetType();
        m_Object = Obj;
      }

      /// <summary>
      /// Destructor
      /// </summary>
      ~Disp_Base()
      {
        // The finalizer releases the reference only if Dispose has not already done so and set the
        // field to null.
        try
        {
          if (m_Object != null)
          {
            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_Object);
            m_Object = null;
          }
        }
        catch
        {
        }
      }

      /// <summary>
      /// Gets a property value type of string.
      /// </summary>
      /// <param name="PropertyName">Name of the property whose value to get.</param>
      /// <returns>Value of the property.</returns>
      protected string GetStringProperty(string PropertyName)
      {
        // Every getter swallows COM errors and returns a fallback: an empty string here, false for
        // bool, -1 for int and null for object.
        try
        {
          return (string)m_type.InvokeMember(PropertyName, BindingFlags.GetProperty, null, m_Object, null);
        }
        catch (Exception ex)
        {
          TraceTopics.SpellCheck.exception(ex, "Exception caught in GetStringProperty.");
        }
        return "";
      }

      /// <summary>
      /// Gets a property value type of bool.
      /// </summary>
      /// <param name="PropertyName">Name of the property whose value to get.</param>
      /// <returns>Value of the property.</returns>
      protected bool GetBoolProperty(string PropertyName)
      {
        try
        {
          return (bool)m_type.InvokeMember(PropertyName, BindingFlags.GetProperty, null, m_Object, null);
        }
        catch (Exception ex)
        {
          TraceTopics.SpellCheck.exception(ex, "Exception caught in GetBoolProperty.");
        }
        return false;
      }

      /// <summary>
      /// Gets a property value type of int.
      /// </summary>
      /// <param name="PropertyName">Name of the property whose value to get.</param>
      /// <returns>Value of the property.</returns>
      protected int GetIntProperty(string PropertyName)
      {
        try
        {
          // The -1 fallback cannot be told apart from a genuine -1, so callers that loop on Count
          // will skip the loop when the call fails.
          return (int)m_type.InvokeMember(PropertyName, BindingFlags.GetProperty, null, m_Object, null);
        }
        catch (Exception ex)
        {
          TraceTopics.SpellCheck.exception(ex, "Exception caught in GetIntProperty.");
        }
        return -1;
      }

      /// <summary>
      /// Gets a property value type of object
      /// </summary>
      /// <param name="PropertyName">Name of the property whose value to get.</param>
      /// <returns>Value of the property.</returns>
      protected object GetObjectProperty(string PropertyName)
      {
        return GetObjectProperty(PropertyName, null);
      }

      /// <summary>
      /// Gets a property value type of object.
      /// </summary>
      /// <param name="PropertyName">Name of the property whose value to get.</param>
      /// <param name="Parameters">Parameters to pass to the method when called.</param>
      /// <returns>Value of the property.</returns>
      protected object GetObjectProperty(string PropertyName, object[] Parameters)
      {
        try
        {
          return m_type.InvokeMember(PropertyName, BindingFlags.GetProperty, null, m_Object, Parameters);
        }
        catch (Exception ex)
        {
          TraceTopics.SpellCheck.exception(ex, "Exception caught in GetObjectProperty.");
        }
        return null;
      }

      /// <summary>
      /// Invokes a COM object method with no parameters.
      /// </summary>
      /// <param name="MethodName">Name of COM object method.</param>
      /// <returns>Whatever the method returns.</returns>
      protected object InvokeMethod(string MethodName)
      {
        return InvokeMethod(MethodName, null);
      }

      /// <summary>
      /// Invokes a COM object method with no parameters and the option to redirect exception traces.
      /// </summary>
      /// <param name="MethodName">Name of COM object method.</param>
      /// <param name="TraceExceptions">Whether or not to trace exceptions.</param>
      /// <returns>Whatever the method returns.</returns>
      protected object InvokeMethod(string MethodName, bool TraceExceptions)
      {
        return InvokeMethod(MethodName, null, TraceExceptions);
      }

      /// <summary>
      /// Invokes a COM object method with the option to pass parameters.
      /// </summary>
      /// <param name="MethodName">Name of COM object method.</param>
      /// <param name="Parameters">Parameters to pass to the method when called.</param>
      /// <returns>Whatever the method returns.</returns>
      protected object InvokeMethod(string MethodName, object[] Parameters)
      {
        // Traces exceptions by default; the bool overloads let a caller silence expected failures.
        return InvokeMethod(MethodName, Parameters, true);
      }

      /// <summary>
      /// Invokes a COM object method with the option to pass parameters and to redirect the exception traces.
      /// </summary>
      /// <param name="MethodName">Name of COM object method.</param>
      /// <param name="TraceExceptions">Whether or not to trace the exceptions.</param>
      /// <param name="Parameters">Parameters to pass to the method when called.</param>
      /// <returns>Whatever the method returns.</returns>
      protected object InvokeMethod(string MethodName, object[] Parameters, bool TraceExceptions)
      {
        try
        {
          // A failed call returns null, so callers must treat null as a failure and not as a valid
          // result.
          return m_type.InvokeMember(MethodName, BindingFlags.InvokeMethod, null, m_Object, Parameters);
        }
        catch (Exception ex)
        {
          if (TraceExceptions)
          {
            TraceTopics.SpellCheck.exception(ex, "Exception caught in InvokeMethod.");
          }
        }
        return null;
      }

      /// <summary>
      /// Set a property value.
      /// </summary>
      /// <param name="PropertyName">Name of the property to set.</param>
      /// <param name="PropertyValue">Value of the property.</param>
      protected void SetProperty(string PropertyName, object PropertyValue)
      {
        try
        {
          // A property set passes its value as the single argument of the dispatch call.
          object[] Parameters = new object[1];
          Parameters[0] = PropertyValue;

          m_type.InvokeMember(PropertyName, BindingFlags.SetProperty, null, m_Object, Parameters);
        }
        catch (Exception ex)
        {
          TraceTopics.SpellCheck.exception(ex, "Exception caught in SetProperty.");
        }
      }

      /// <summary>
      /// Releases the COM object.
      /// </summary>
      public virtual void Dispose()
      {
        if (m_Object != null)
        {
          // Dispose and the finalizer share the null check, so a second release of the same
          // reference is skipped.
          System.Runtime.InteropServices.Marshal.ReleaseComObject(m_Object);
          m_Object = null;
        }
      }
    }
    #endregion

    #region Disp_WordDocument
    /// <summary>
    /// Class for handling the Word document ActiveX object.
    /// </summary>
    public class Disp_WordDocument : Disp_Base
    {
      private object m_officeDoc;

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="Doc">Word document AX object.</param>
      public Disp_WordDocument(object Doc)
        : base(Doc)
      {
        // The subclass keeps a second reference to the same object; its Dispose releases the
        // object once, through this reference.
        m_officeDoc = Doc;
      }

      /// <summary>
      /// Destructor
      /// </summary>
      ~Disp_WordDocument()
      {
        // Exceptions are swallowed because a finalizer must not throw.
        try
        {
          if (m_officeDoc != null)
          {
            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_officeDoc);
            m_officeDoc = null;
          }
        }
        catch
        {
        }
      }

      /// <summary>
      /// Sets Word document "SAVED" property.
      /// </summary>
      /// <remarks>
      /// Indicates whether Microsoft Word has saved all changes to the document.
      /// Setting this property to True will prevent Word from prompting
      /// to save changes; it doesn't mark the document as saved, even
      /// if it's set to true.
      /// </remarks>
      public bool Saved
      {
        set
        {
          // Setting Saved to true stops Word from prompting about unsaved changes on close.
          SetProperty("Saved", value);
        }
      }
      /// <summary>
      /// Closes document.
      /// </summary>
      /// <param name="SaveChanges">True to save pending changes before closing document.</param>
      /// <param name="OriginalFormat">How to save the document.</param>
      /// <param name="RouteDocument">True to route the document to the next recipient.</param>
      public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
      {
        // The ref arguments are copied into an array by value; values written back by Word do not
        // reach the caller.
        object[] Parms = new object[3];
        Parms[0] = SaveChanges;
        Parms[1] = OriginalFormat;
        Parms[2] = RouteDocument;
        InvokeMethod("Close", Parms);
      }

      /// <summary>
      /// Overridden, but also calls base implementation of Dispose().
      /// </summary>
      public override void Dispose()
      {
        m_Object = null;
        base.Dispose();
        if (m_officeDoc != null)
        {
          System.Runtime.InteropServices.Marshal.ReleaseComObject(m_officeDoc);
          m_officeDoc = null;
        }
      }

    }
    #endregion

    #region Disp_WordDocuments
    /// <summary>
    /// Class for handling the Documents collection ActiveX object.
    /// </summary>
    public class Disp_WordDocuments : Disp_Base
    {
      private object m_officeDocs;

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="Docs"></param>
      public Disp_WordDocuments(object Docs)
        : base(Docs)
      {
        m_officeDocs = Docs;
      }
      ~Disp_WordDocuments()
      {
        try
        {
          if (m_officeDocs != null)
          {
            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_officeDocs);
            m_officeDocs = null;
          }
        }
        catch
        {
        }
      }

      /// <summary>
      /// Adds a document to the active collection of documents.
      /// </summary>
      /// <param name="Template">Specifies a file name for a template.</param>
      /// <param name="NewTemplate"></param>
      /// <param name="DocumentType">Type: Variant</param>
      /// <param name="Visible">Type: Variant</param>
      /// <returns>If successful, object; otherwise, null.</returns>
      public Disp_WordDocument Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
      {
        object[] Parms = new object[4];
        Parms[0] = Template;
        Parms[1] = NewTemplate;
        Parms[2] = DocumentType;
        Parms[3] = Visible;
        // If Add fails, InvokeMethod returns null and the Disp_WordDocument constructor throws.
        return new Disp_WordDocument(InvokeMethod("Add", Parms));
      }

      /// <summary>
      /// Overridden, but also calls base implementation of Dispose()
      /// </summary>
      public override void Dispose()
      {
        m_Object = null;
        base.Dispose();
        if (m_officeDocs != null)
        {
          System.Runtime.InteropServices.Marshal.ReleaseComObject(m_officeDocs);
          m_officeDocs = null;
        }
      }
    }
    #endregion

    #region Disp_WordSpellingSuggestion
    /// <summary>
    /// Class for handling the SpellingSuggestion ActiveX object.
    /// </summary>
    public class Disp_WordSpellingSuggestion : Disp_Base
    {
      private object m_officeSugg;

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="Sugg"></param>
      public Disp_WordSpellingSuggestion(object Sugg) : base(Sugg)
      {
        m_officeSugg = Sugg;
      }
      /// <summary>
      /// Destructor
      /// </summary>
      ~Disp_WordSpellingSuggestion()
      {
        try
        {
          if (m_officeSugg != null)
          {
            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_officeSugg);
            m_officeSugg = null;
          }
        }
        catch
        {
        }
      }

      /// <summary>
      /// Gets the word that is suggested as a replacement typed in by the user.
      /// </summary>
      /// <returns>The suggeted word.</returns>
      public string Name
      {
        get
        {
          return GetStringProperty("Name");
        }
      }
      /// <summary>
      /// Overridden, but also calls base implementation of Dispose()
      /// </summary>
      public override void Dispose()
      {
        m_Object = null;
        base.Dispose();
        if (m_officeSugg != null)
        {
          System.Runtime.InteropServices.Marshal.ReleaseComObject(m_officeSugg);
          
          m_officeSugg = null;
        }
      }
    }
    #endregion

    #region Disp_WordSpellingSuggestions
    /// <summary>
    /// Class for handling the SpellingSuggestions ActiveX object.
    /// </summary>
    public class Disp_WordSpellingSuggestions : Disp_Base
    {
      private object m_officeSuggs;

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="Suggs"></param>
      public Disp_WordSpellingSuggestions(object Suggs)
        : base(Suggs)
      {
        m_officeSuggs = Suggs;
      }
      
      /// <summary>
      /// Destructor
      /// </summary>
      ~Disp_WordSpellingSuggestions()
      {
        try
        {
          if (m_officeSuggs != null)
          {
            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_officeSuggs);
            m_officeSuggs = null;
          }
        }
        catch
        {
        }
      }

      /// <summary>
      /// Gets the number of SpellingSuggestion objects in the collection.
      /// </summary>
      /// <returns>The number of items in the collection.</returns>
      public int Count
      {
        get
        {
          return GetIntProperty("Count");
        }
      }

      /// <summary>
      /// Returns a single SpellingSuggestion object from a collection.
      /// </summary>
      /// <param name="iIndex"></param>
      /// <returns>The item retrieved from the collection.</returns>
      public Disp_WordSpellingSuggestion Item(int iIndex)
      {
        object[] parms = new object[1];
        parms[0] = iIndex;
        // A failed Item call returns null, which makes the wrapper constructor throw.
        return new Disp_WordSpellingSuggestion(InvokeMethod("Item", parms));
      }

      /// <summary>
      /// Overridden, but also calls base implementation of Dispose().
      /// </summary>
      public override void Dispose()
      {
        m_Object = null;
        base.Dispose();
        if (m_officeSuggs != null)
        {
          System.Runtime.InteropServices.Marshal.ReleaseComObject(m_officeSuggs);
          m_officeSuggs = null;
        }
      }
    }
    #endregion

    #region Disp_WordApplication
    /// <summary>
    /// Class for handling the Application ActiveX object.
    /// </summary>
    public class Disp_WordApplication : Disp_Base, IDisposable
    {
      private object m_officeApp;

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="App">Reference to the Word Application ActiveX object.</param>
      public Disp_WordApplication(object App)
        : base(App)
      {
        m_officeApp = App;
      }

      /// <summary>
      /// Destructor
      /// </summary>
      ~Disp_WordApplication()
      {
        try
        {
          if (m_officeApp != null)
          {
            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_officeApp);
            m_officeApp = null;
          }
        }
        catch
        {
        }
      }

      /// <summary>
      /// Returns the collection of open documents and documents based on templates.
      /// </summary>
      /// <returns>Returns a collection of type Documents</returns>
      public Disp_WordDocuments Documents
      {
        get
        {
          // A failed Documents read returns null, which makes the Disp_WordDocuments constructor
          // throw.
          return new Disp_WordDocuments(GetObjectProperty("Documents"));
        }
      }

      /// <summary>
      /// Returns a collection of spelling suggestions for the specified word or name. 
      /// </summary>
      /// <param name="strWord"></param>
      /// <returns>If successful, returns SpellingSuggestions; otherwise, null.</returns>
      public Disp_WordSpellingSuggestions GetSpellingSuggestions(string strWord)
      {
        object Nothing = null; //This should be empty variant
        object Falsed = false;

        // The word is followed by 13 positional arguments; only the third is set to false, and the
        // rest are passed as null.
        object[] Parameters = new object[14];
        Parameters[0] = strWord;
        Parameters[1] = Nothing;
        Parameters[2] = Falsed;
        Parameters[3] = Nothing;
        Parameters[4] = Nothing;
        Parameters[5] = Nothing;
        Parameters[6] = Nothing;
        Parameters[7] = Nothing;
        Parameters[8] = Nothing;
        Parameters[9] = Nothing;
        Parameters[10] = Nothing;
        Parameters[11] = Nothing;
        Parameters[12] = Nothing;
        Parameters[13] = Nothing;

        // On failure the wrapper constructor receives null and throws, rather than returning null
        // as documented.
        return new Disp_WordSpellingSuggestions(InvokeMethod("GetSpellingSuggestions", Parameters));
      }

      /// <summary>
      /// Spell checks a word.
      /// </summary>
      /// <param name="strWord">Word to spell check.</param>
      /// <returns>True if word is spelled correctly, otherwise false.</returns>
      /// <remarks>
      /// Even though the Word API does take ByRef parameters, we must
      /// send ByVal parameters in (overriding the ParamArray ByRef set of parameters).
      /// Marshalling of parameters appropriately has only been tested on a Word object.
      /// </remarks>
      public bool CheckSpelling(string strWord)
      {
        object Nothing = null; //This should be empty variant
        object Falsed = false;

        // The word plus 12 optional positional arguments; the third is false and the rest are
        // null.
        object[] Parameters = new object[13];
        Parameters[0] = strWord;
        Parameters[1] = Nothing;
        Parameters[2] = Falsed;
        Parameters[3] = Nothing;
        Parameters[4] = Nothing;
        Parameters[5] = Nothing;
        Parameters[6] = Nothing;
        Parameters[7] = Nothing;
        Parameters[8] = Nothing;
        Parameters[9] = Nothing;
        Parameters[10] = Nothing;
        Parameters[11] = Nothing;
        Parameters[12] = Nothing;

        object oRetVal = InvokeMethod("CheckSpelling", Parameters);
        // A failed COM call reports the word as misspelled, not as an error.
        if (oRetVal == null)
        {
          return false;
        }

        return (bool)oRetVal;
      }

      /// <summary>
      /// Overload of the Quit method that closes all open documents.
      /// </summary>
      /// <param name="SaveChanges"></param>
      /// <param name="OriginalFormat"></param>
      /// <param name="RouteDocument"></param>
      public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
      {
        // The arguments are copied by value into the dispatch array, so values returned by Quit do
        // not reach the caller.
        object[] Parms = new object[3];
        Parms[0] = SaveChanges;
        Parms[1] = OriginalFormat;
        Parms[2] = RouteDocument;

        InvokeMethod("Quit", Parms);
      }
      /// <summary>
      /// Overridden, but also calls base implementation of Dispose().
      /// </summary>
      public override void Dispose()
      {
        m_Object = null;
        base.Dispose();
        if (m_officeApp != null)
        {
          System.Runtime.InteropServices.Marshal.ReleaseComObject(m_officeApp);
          m_officeApp = null;
        }
      }
    }
    #endregion
  }
}
