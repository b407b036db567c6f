using System;
using System.Reflection;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using System.Text;

using PELMEDEX.Collections;
using PELMEDEX.Xml.Serialization;

namespace PELMEDEX.Reflection.InterfacePluginModel
{
    /// <summary>
    /// Wrapper for a plugin assembly containing concrete
    /// implementations of a specified interface.
    /// </summary>
    /// <remarks>
    /// The plugin manager will wrap plugin assemblies via an instance of this class.
    /// By using an instance of <see cref="System.Reflection.Assembly"/> class, the
    /// manager will determine which concrete types inherit from the specified interface,
    /// and return all instances of those types in a
    /// <see cref="PELMEDEX.Collections.NotifyingList"/>.
    /// </remarks>
	[Serializable()]
    public class Plugin : XmlSerializationBase
    {
        /// <summary>
        /// Full path of the plugin assembly.
        /// </summary>
        private string m_AssemblyPath = String.Empty;

        private NotifyingList m_Instances;

        /// <summary>
        /// Gets instances of concrete types implementing a specific interface in the
        /// plugin assembly.
        /// </summary>
        public NotifyingList Instances
        {
            get { return m_Instances; }
            set { m_Instances = value; }
        }

        /// <summary>
        /// Gets the path of the plugin assembly.
        /// </summary>
        /// <value>The path of the plugin assembly.</value>
        public string AssemblyPath
        {
            get { return m_AssemblyPath; }
            set { m_AssemblyPath = value; }
        }

        /// <summary>
        /// The ID may be null. Find(object) never matches a plugin whose ID is null.
        /// </summary>
        private object m_ID;

        /// <summary>
        /// Gets an optional identifier for the plugin assembly.
        /// </summary>
        /// <value>An identifer for the plugin assembly in the
        /// <see cref="PluginManager"/>.</value>
        /// <remarks>
        /// This value can be set by using the <see cref="PluginManager.AddPlugin"/> method.
        /// This identifier can be used to easily retrieve a reference to a plugin
        /// using the <see cref="PluginCollection.Find"/> method.
        /// </remarks>
        public object ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Plugin"/> class.
        /// </summary>
        public Plugin()
        {
            // Instances is never null after construction, so callers can Add without checking.
            m_Instances = new NotifyingList();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Plugin"/> class with a file path
        /// and optional identifier.
        /// </summary>
        /// <param name="assemblyPath">Path of the assembly wrapped by the plugin.</param>
        /// <param name="ID">Optional identifier for the plugin.</param>
        public Plugin(string assemblyPath, object ID)
        {
            m_AssemblyPath = assemblyPath;
            m_ID = ID;
            m_Instances = new NotifyingList();
        }
    }

    /// <summary>
	/// Represents a collection of objects of type Plugin.
	/// </summary>
	[Serializable()]
    public class PluginCollection : XmlSerializationCollection<Plugin>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PluginCollection"/> class.
        /// </summary>
        public PluginCollection() { }
        
        /// <summary>
        /// Removes a plugin from the collection.
        /// </summary>
        /// <param name="ID"><see cref="PELMEDEX.Reflection.InterfacePluginModel.Plugin.ID"/> of the plugin to remove.</param>
        /// <returns><c>true</c> if plugin was removed; <c>false</c> otherwise.</returns>
        public bool Remove(object ID)
        {
            // Only the first plugin with an equal ID is removed; any duplicates stay. A Plugin
            // passed here (Remove(plugin) binds this overload) is removed itself.
            Plugin objPlugin = (ID as Plugin) ?? Find(ID);
            if (objPlugin != null)
            {
                base.Remove(objPlugin);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finds the <see cref="Plugin"/> for a specified assembly file, or else the plugin
        /// whose string <see cref="PELMEDEX.Reflection.InterfacePluginModel.Plugin.ID"/> it is
        /// (Find("id") binds this overload).
        /// </summary>
        /// <param name="pluginPath">The path for the plugin assembly to search for.</param>
        /// <returns>Returns the plugin for the specified <paramref name="pluginPath"/>.
        /// If not found, returns null.</returns>
        public Plugin Find(string pluginPath)
        {
            foreach (Plugin objPlugin in this)
            {
                // The path match is exact and case-sensitive, so the same file written another way
                // is not found. A plugin with a null AssemblyPath would throw here.
                if (objPlugin.AssemblyPath.Equals(pluginPath))
                {
                    return objPlugin;
                }
            }
            return Find((object) pluginPath);
        }

        /// <summary>
        /// Finds the <see cref="Plugin"/> for a specified <paramref name="ID"/>.
        /// </summary>
        /// <param name="ID">The <see cref="PELMEDEX.Reflection.InterfacePluginModel.Plugin.ID"/> to search for.</param>
        /// <returns>Returns the plugin for the specified <paramref name="ID"/>.
        /// If not found, returns null.</returns>
        public Plugin Find(object ID)
        {
            // A null ID never matches, even a plugin whose ID is null.
            if (ID != null)
            {
                foreach (Plugin objPlugin in this)
                {
                    // Equals is called on the stored ID, so the stored object's type decides
                    // equality.
                    if (objPlugin.ID != null && objPlugin.ID.Equals(ID))
                    {
                        return objPlugin;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The format is entries joined by ';', each as path(ID), with empty brackets for a null
        /// ID; for example a.dll(1);b.dll().
        /// </summary>
        public override string ToString()
        {
            StringBuilder bldr = new StringBuilder();
            foreach (Plugin p in this)
            {
                // A separator is added only before the second and later entries.
                bldr.AppendFormat("{0}{1}({2})",
                                  (bldr.Length > 0 ? ";" : ""),
                                  p.AssemblyPath,
                                  (p.ID != null ? p.ID.ToString() : ""));
            }
            return bldr.ToString();
        }
    }

    /// <summary>
    /// Loads assemblies with concrete types implementing a specified interface
    /// and serializes the loaded assembly paths to a <see cref="Byte"/> stream.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <b>Overview</b>
    /// </para>
    /// <para>
    /// This is a simple implementation of a plugin manager that will load assemblies found in a
    /// specified path, then determine which concrete types in that assembly implement the specified interface.
    /// The manager will collect all loaded plugins and allow them to be serialized to XML or to a row/column
    /// oriented <see cref="Byte"/> string.
    /// </para>
    /// <para>
    /// <b>Usage</b>
    /// </para>
    /// <para>
    /// To use the plugin manager, grab reference to an instance of the <see cref="PluginManager"/> class
    /// and call the <see cref="FindPlugins"/> method. You can specify completely qualified paths to
    /// individual plugins by calling the <see cref="AddPlugin"/> method.
    /// </para>
    /// <para>
    /// Once a plugin has been found (either way), the manager will load the plugin into the app domain,
    /// and check if the interface exists. If the interface exists, it will scan the plugin assembly for
    /// all concrete implementations of the interface, and build a list of all instances
    /// via the <see cref="System.Activator.CreateInstance(Type, Boolean)"/> method.
    /// </para>
    /// the plugin manager would load a class called
    /// <code>PluginFoo</code> in an assembly called
    /// <code>PluginFoo.DLL</code>, and determine that the class inherits from
    /// <code>IPlugin</code>:
    /// <code lang="C#">public interface IPlugin { }
    ///public class PluginFoo : IPlugin { }
    ///public class PluginBar : IPlugin { }</code>
    /// <para>
    /// All loaded plugin classes are instantiated. In the example above, the plugin manager
    /// would create two instances of the classes <see cref="PluginFoo"/> and <see cref="PluginBar"/>
    /// and make them accessible via the <see cref="Plugin.Instances"/> property of the <see cref="Plugin"/> object stored
    /// in the <see cref="PluginManager.Plugins"/> property.
    /// </para>
    /// <para>
    /// <b>Plugin Interface</b>
    /// </para>
    /// <para>
    /// An interface can be completely empty! This allows for your application to
    /// have maximum flexibility by allowing clients or other developers to create new
    /// modules that can interact with your application. Simply defining an interface
    /// in your application, and documenting which methods your application will
    /// call on the particular interface is a simple way to achieve late binding,
    /// and thus define an abstract approach to extensibility.
    /// </para>
    /// <para>
    /// If your interface is simple, it may use type <see cref="System.Object"/> as
    /// parameters or return types for methods that are defined. When using the
    /// <see cref="System.Object"/> type for interface method signatures, you will
    /// have to handle type-checking and boxing/unboxing within each method
    /// implementation.
    /// </para>
    /// <para>
    /// <b>Resources</b>
    /// </para>
    /// <para>
    /// There is a small but informative MSDN whitepaper [<A HREF="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/dnpag/html/pluginframeinterface.asp">click here</A>], titled
    /// "Plug-in Frameworks Using Interface-Based Design" that I recommend you read.
    /// </para>
    /// </remarks>
    public class PluginManager
    {
        /// <summary>
        /// A collection of each plugin assembly URI that is loaded.
        /// </summary>
        private PluginCollection m_Plugins = new PluginCollection();

        /// <summary>
        /// Gets the <see cref="PluginCollection"/> that is wrapping all loaded plugins.
        /// </summary>
        /// <value>All plugins found by the manager.</value>
        public PluginCollection Plugins
        {
            get { return m_Plugins; }
        }

        /// <summary>
        /// The interface for each plugin.
        /// </summary>
        private Type m_InterfaceType;

        /// <summary>
        /// Gets the interface type used to define plugins.
        /// </summary>
        /// <value>The <see cref="System.Type"/> for the interface used to define
		/// plugin assemblies.</value>
        public Type InterfaceType
        {
            get { return m_InterfaceType; }
        }

        /// <summary>
        /// A list of valid file extensions to be used by the manager.
        /// </summary>
        private List<string> m_ValidFileExtensions = new List<string>();

		/// <summary>
		/// Initializes a new instance of the <see cref="PluginManager"/> class.
		/// </summary>
		/// <param name="interfaceType">The <see cref="System.Type"/> for the interface used to define
		/// plugin assemblies.</param>
        public PluginManager(Type interfaceType)
        {
            m_InterfaceType = interfaceType;
            // Only ".dll" is accepted. The match is case-sensitive, so ".DLL" files are skipped by
            // FindPlugins.
            m_ValidFileExtensions.Add(".dll");
        }

        /// <summary>
        /// Loads all assemblies into the current application domain.
        /// </summary>
        public void FindPlugins()
        {
            // The base directory is searched, but its subfolders are not.
            FindPlugins(AppDomain.CurrentDomain.BaseDirectory);
        }

        /// <summary>
        /// Loads all assemblies found in the specified path into the current application domain.
        /// </summary>
        /// <param name="path">Path to probe for plugin assemblies.</param>
        public void FindPlugins(string path)
        {
            // Directory.GetFiles throws DirectoryNotFoundException for a missing folder, whatever
            // the flag says.
            FindPlugins(Directory.GetFiles(path));
        }

        /// <summary>
        /// Loads all assemblies found in the specified path into the current application domain.
        /// </summary>
        /// <param name="path">Path to probe for plugin assemblies.</param>
        /// <param name="throwExceptionIfFileNotFound">Determines whether a <see cref="FileNotFoundException"/>
        /// should be thrown if the specified <paramref name="path"/> does not exist.</param>
        public void FindPlugins(string path, bool throwExceptionIfFileNotFound)
        {
            FindPlugins(Directory.GetFiles(path), throwExceptionIfFileNotFound);
        }

        /// <summary>
        /// Loads all assemblies found in the specified path into the current application domain.
        /// </summary>
        /// <param name="assemblyPaths">A string array of the assembly file paths.</param>
        public void FindPlugins(string[] assemblyPaths)
        {
            // By default, a file that cannot be found is reported by throwing.
            FindPlugins(assemblyPaths, true);
        }

        /// <summary>
        /// Loads all assemblies found in the specified path into the current application domain.
        /// </summary>
        /// <param name="assemblyPaths">A string array of the assembly file paths.</param>
        /// <param name="throwExceptionIfFileNotFound">Determines whether a <see cref="FileNotFoundException"/>
        /// should be thrown if the specified <paramref name="path"/> does not exist.</param>
        public void FindPlugins(string[] assemblyPaths, bool throwExceptionIfFileNotFound)
        {
            foreach (string strAssemblyPath in assemblyPaths)
            {
                try
                {
                    FileInfo objFile = new FileInfo(strAssemblyPath);
                    // FileInfo.Extension includes the dot and keeps its case, so it must match the
                    // list entries exactly.
                    if (m_ValidFileExtensions.Contains(objFile.Extension))
                    {
                        AddPlugin(strAssemblyPath, throwExceptionIfFileNotFound);
                    }
                }
                catch (System.IO.FileNotFoundException)
                {
                    // Only FileNotFoundException depends on the flag. A bad image is skipped, and
                    // other load errors always propagate and stop the loop.
                    if (throwExceptionIfFileNotFound) { throw; }
                }
                catch (BadImageFormatException)
                {
                    // Native or non-assembly files are not plugins; continue with the next file.
                }
            }
        }

        public void ClosePlugins()
        {
            foreach (Plugin objPlugin in m_Plugins)
            {
                // Clearing the lists drops the references to the instances; nothing is disposed,
                // and the assemblies stay loaded in the app domain.
                objPlugin.Instances.Clear();
            }
            m_Plugins.Clear();
        }

        /// <summary>
        /// Attempts to load the plugin.
        /// </summary>
        /// <param name="fileName">Path to the plugin assembly.</param>
        /// <returns>True if the assembly is loaded, if not, then an exception will
        /// occur and this method will return false.</returns>
        public bool AddPlugin(string fileName)
        {
            // The plugin gets no ID, and a missing file throws.
            return AddPlugin(fileName, null, true);
        }

        public bool AddPlugin(string fileName, object ID)
        {
            return AddPlugin(fileName, ID, true);
        }

        public bool AddPlugin(string fileName, bool throwExceptionIfFileNotFound)
        {
            return AddPlugin(fileName, null, throwExceptionIfFileNotFound);
        }

        /// <exception cref="System.IO.FileNotFoundException">
        /// Thrown when the specified assembly cannot be found.
        /// </exception>
        public bool AddPlugin(string fileName, object ID, bool throwExceptionIfFileNotFound)
        {
            // LoadFrom loads into the current app domain, and the assembly cannot be unloaded from
            // it.
            Assembly objAssembly = null;
            try
            {
                // Load the plugin assembly from a completely qualified path
                objAssembly = Assembly.LoadFrom(fileName);
            }
            catch (System.IO.FileNotFoundException)
            {
                // When not rethrown, objAssembly stays null and the method returns false.
                if (throwExceptionIfFileNotFound) { throw; }
            }

            if (objAssembly != null)
            {
                Plugin objPlugin = new Plugin();

                // Instantiate all concrete classes that inherit from the interface type
                foreach (Type objType in objAssembly.GetTypes())
                {
                    // GetInterface matches on the interface's full name, so a same-named interface
                    // from another assembly also counts.
                    if (objType.IsClass && objType.IsPublic &&
                        !objType.IsAbstract &&
                        (objType.GetInterface(InterfaceType.ToString()) != null))
                    {
                        // Passing true lets a non-public parameterless constructor be used. A type
                        // with no parameterless constructor throws MissingMethodException and
                        // aborts the whole load.
                        objPlugin.Instances.Add(
                            Activator.CreateInstance(objType, true));
                    }
                }
                // An assembly with no matching types is not recorded, yet the method still returns
                // true.
                if (objPlugin.Instances.Count > 0)
                {
                    objPlugin.AssemblyPath = fileName;
                    if (ID != null)
                    {
                        objPlugin.ID = ID;
                    }
                    // No duplicate check is made, so loading the same file twice adds a second
                    // entry with new instances.
                    m_Plugins.Add(objPlugin);
                }

                return true;
            }

            return false;
        }
    }
}
