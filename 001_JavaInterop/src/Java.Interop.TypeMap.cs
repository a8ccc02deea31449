/*
 * Registers one Java package with TypeManager and resolves its Java class names to .NET types
 * through a mapping table of "java:managed" strings, built on the first lookup.
 */
using System;

namespace Java.Interop {
	internal class __TypeRegistrations {

		static string[] package_com_github_clans_fab_mappings;

		public static void RegisterPackages ()
		{
			// Package names and converters are parallel arrays, paired by index.
			TypeManager.RegisterPackages (
					new[]{ "com/github/clans/fab" },
					new Converter<string, Type>[]{ lookup_com_github_clans_fab_package });
		}

		static Type Lookup (string[] mappings, string javaType)
		{
			string type = TypeManager.LookupTypeMapping (mappings, javaType);
			// No mapping for the Java class yields null.
			if (type == null)
				return null;
			return Type.GetType (type);
		}

		static Type lookup_com_github_clans_fab_package (string klass)
		{
			// The table is filled once and reused on later lookups.
			if (package_com_github_clans_fab_mappings == null) {
				package_com_github_clans_fab_mappings = new string[]{
					"com/github/clans/fab/FloatingActionButton:Clans.FabLib.FloatingActionButton",
					"com/github/clans/fab/FloatingActionButton$ProgressSavedState:Clans.FabLib.FloatingActionButton/ProgressSavedState",
					"com/github/clans/fab/FloatingActionMenu:Clans.FabLib.FloatingActionMenu",
					"com/github/clans/fab/Label:Clans.FabLib.Label",
				};
			}

			return Lookup (package_com_github_clans_fab_mappings, klass);
		}

	}

}
