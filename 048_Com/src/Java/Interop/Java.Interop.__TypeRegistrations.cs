/*
 * Registers an empty set of Java package mappings, and provides `Lookup`, which maps a Java type
 * name to a managed `Type`.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Java.Interop {
	internal class __TypeRegistrations {

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
				new string [0],
				new Converter<string, Type> [0]
			);
		}

		static Type? Lookup (string[] mappings, string javaType)
		{
			var type = TypeManager.LookupTypeMapping (mappings, javaType);
			// An unmapped Java name returns null instead of a `Type`.
			if (type == null)
				return null;
			return Type.GetType (type);
		}

	}
}
