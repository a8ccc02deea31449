// Stand-in for the runtime's Java-to-.NET type map (Java.Interop.TypeManager of Mono.Android).
using System;
using System.Collections.Generic;

namespace Java.Interop
{
    /// <summary>Stand-in for the runtime's Java-to-.NET type map: the bindings register their packages, the layout inflater looks Java class names up.</summary>
    public static class TypeManager
    {
        private static readonly Dictionary<string, Converter<string, Type>> packages = new Dictionary<string, Converter<string, Type>>();

        public static void RegisterPackages(string[] packageNames, Converter<string, Type>[] lookups)
        {
            for (var i = 0; i < packageNames.Length; i++)
            {
                packages[packageNames[i]] = lookups[i];
            }
        }

        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            foreach (var mapping in mappings)
            {
                var separator = mapping.IndexOf(':');
                if (mapping.Substring(0, separator) == javaType)
                {
                    return mapping.Substring(separator + 1).Replace('/', '+');
                }
            }
            return null;
        }

        /// <summary>The .NET type registered for a Java class name such as com/github/clans/fab/FloatingActionButton, or null.</summary>
        public static Type GetJavaToManagedType(string javaType)
        {
            var separator = javaType.LastIndexOf('/');
            return separator > 0 && packages.TryGetValue(javaType.Substring(0, separator), out var lookup) ? lookup(javaType) : null;
        }
    }
}
