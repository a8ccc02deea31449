using System;

namespace Java.Interop {
	internal class __TypeRegistrations {

		static string[] package_com_github_soldania_fab_mappings;

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
					new[]{ "com/github/soldania/fab" },
					new Converter<string, Type>[]{ lookup_com_github_soldania_fab_package });
		}

		static Type Lookup (string[] mappings, string javaType)
		{
			string type = TypeManager.LookupTypeMapping (mappings, javaType);
			if (type == null)
				return null;
			return Type.GetType (type);
		}

		static Type lookup_com_github_soldania_fab_package (string klass)
		{
			if (package_com_github_soldania_fab_mappings == null) {
				package_com_github_soldania_fab_mappings = new string[]{
					"com/github/soldania/fab/FloatingActionButton:Soldania.FabLib.FloatingActionButton",
					"com/github/soldania/fab/FloatingActionButton$ProgressSavedState:Soldania.FabLib.FloatingActionButton/ProgressSavedState",
					"com/github/soldania/fab/FloatingActionMenu:Soldania.FabLib.FloatingActionMenu",
					"com/github/soldania/fab/Label:Soldania.FabLib.Label",
				};
			}

			return Lookup (package_com_github_soldania_fab_mappings, klass);
		}

	}

}
