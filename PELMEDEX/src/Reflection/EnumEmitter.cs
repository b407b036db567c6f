/*
 * Builds an enum type at run time from a list of objects. Each item's text property becomes a
 * literal name, and the literal's value is the item's value property parsed as an int, or else the
 * item's position in the list. BuildEnum defines a run-only dynamic assembly in the current
 * application domain and emits the enum under Name, prefixed by Namespace when that is set. It
 * then returns a boxed instance of the new type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;

namespace PELMEDEX.Reflection
{
	public class EnumEmitter<T>
	{
		private string m_ValueProperty;
		private string m_TextProperty;
		private string m_Name;
		private string m_Namespace;
		private IList<T> m_List;

		public string ValueProperty
		{
			get { return m_ValueProperty; }
			set { m_ValueProperty = value; }
		}
		public string TextProperty
		{
			get { return m_TextProperty; }
			set { m_TextProperty = value; }
		}
		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}
		public string Namespace
		{
			get { return m_Namespace; }
			set { m_Namespace = value; }
		}

		#region Constructors
		public EnumEmitter(string name, IList<T> list, string textProperty)
		{
			m_Name = name;
			m_List = list;
			m_TextProperty = textProperty;
		}

		public EnumEmitter(string name, IList<T> list, string textProperty, string valueProperty)
		{
			m_Name = name;
			m_List = list;
			m_TextProperty = textProperty;
			m_ValueProperty = valueProperty;
		}

		public EnumEmitter(string name, string nameSpace, IList<T> list, string textProperty, string valueProperty)
		{
			m_Name = name;
			m_Namespace = nameSpace;
			m_List = list;
			m_TextProperty = textProperty;
			m_ValueProperty = valueProperty;
		}
		#endregion

		/// <summary>
		/// The returned Enum holds the new type's default value, zero, and callers reach the
		/// literals through its GetType(). Each call defines a new dynamic assembly, so repeated
		/// calls produce distinct types that share the same name.
		/// </summary>
		public Enum BuildEnum()
		{
			AppDomain appDomain = Thread.GetDomain();
			AssemblyName assemblyName = new AssemblyName();
			assemblyName.Name = "TempAssembly";
			AssemblyBuilder builder = appDomain.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Run);

			ModuleBuilder moduleBuilder = builder.DefineDynamicModule("EnumModule");
			string fullTypeName = m_Name;
			if (!String.IsNullOrEmpty(m_Namespace)) fullTypeName = m_Namespace + "." + fullTypeName;
			EnumBuilder enumBuilder = moduleBuilder.DefineEnum(fullTypeName, TypeAttributes.Public, typeof (int));

			PropertyInfo textPropInfo = null;
			PropertyInfo valuePropInfo = null;

			if (!String.IsNullOrEmpty(m_TextProperty))
			{
				// TextProperty must name a public property of T, because every literal name is
				// read through it.
				textPropInfo = typeof(T).GetProperty(m_TextProperty);
			}

			if (!String.IsNullOrEmpty(m_ValueProperty))
			{
				valuePropInfo = typeof(T).GetProperty(m_ValueProperty);
			}

			int i = 0;
			foreach (T item in m_List)
			{
				// With items whose text is Red and Green and no value property, this gives Red = 0
				// and Green = 1. If a value property returns "7", that literal gets 7, and a value
				// that does not parse as an int makes int.Parse throw.
				enumBuilder.DefineLiteral(textPropInfo.GetValue(item, null).ToString(),(valuePropInfo != null)? int.Parse(valuePropInfo.GetValue(item, null).ToString()) : i);
				++i;
			}

			return (Enum) Activator.CreateInstance(enumBuilder.CreateType());
		}
	}
}
