// Stand-in for Android.Content.Res.Resources of Mono.Android: the app's resources, read from the
// Resources folder copied next to the app assembly (layout/, menu/, values/), with the ids of the app's
// generated SyraVex.Droid.Resource class (found by reflection).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.Content.Res
{
    /// <summary>
    /// Here it is a sealed class with only static members and no instances; in Android, Resources
    /// objects are obtained per context and read through instance methods.
    /// </summary>
    public sealed class Resources
    {
        private static readonly Dictionary<int, (string Type, string Name)> names = new Dictionary<int, (string, string)>();
        private static readonly Dictionary<(string Type, string Name), int> ids = new Dictionary<(string, string), int>();
        private static readonly Dictionary<(string Type, string Name), string> values = new Dictionary<(string, string), string>();
        private static string folder;

        private Resources()
        {
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }

        internal static void Load(Assembly app, string resourcesFolder)
        {
            folder = resourcesFolder;
            var resource = app.GetTypes().First(type => type.Name == "Resource" && type.GetNestedType("Id") != null);
            foreach (var kind in resource.GetNestedTypes())
            {
                foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(field => field.IsLiteral && field.FieldType == typeof(int)))
                {
                    var key = (kind.Name.ToLowerInvariant(), field.Name);
                    var id = (int)field.GetRawConstantValue();
                    names[id] = key;
                    ids[key] = id;
                }
            }
            // Only the plain values folder is read; Android also chooses among qualified folders
            // such as values-es or values-night by device configuration.
            var valuesFolder = Path.Combine(folder, "values");
            foreach (var file in Directory.Exists(valuesFolder) ? Directory.GetFiles(valuesFolder, "*.xml") : Array.Empty<string>())
            {
                foreach (var element in XDocument.Load(file).Root.Elements().Where(element => element.Attribute("name") != null))
                {
                    values[(element.Name.LocalName, (string)element.Attribute("name"))] = element.Value;
                }
            }
        }

        /// <summary>The id of a resource reference such as @+id/x, @id/x, @menu/x.</summary>
        internal static int IdOf(string reference)
        {
            if (reference == null)
            {
                return -1;
            }
            var parts = reference.TrimStart('@', '+').Split('/');
            return parts.Length == 2 && ids.TryGetValue((parts[0], parts[1]), out var id) ? id : throw new NotFoundException("No resource " + reference);
        }

        /// <summary>The name of an id (Resource.Id.name), or null.</summary>
        internal static string IdName(int id)
        {
            return names.TryGetValue(id, out var name) && name.Type == "id" ? name.Name : null;
        }

        internal static int IdByName(string name)
        {
            return ids.TryGetValue(("id", name), out var id) ? id : -1;
        }

        internal static string GetString(int id)
        {
            return names.TryGetValue(id, out var name) && values.TryGetValue(("string", name.Name), out var value) && name.Type == "string"
                ? Unescape(value)
                : throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
        }

        /// <summary>A text attribute: a literal, or @string/name.</summary>
        internal static string Text(string value)
        {
            if (value != null && value.StartsWith("@string/"))
            {
                return values.TryGetValue(("string", value.Substring(8)), out var text) ? Unescape(text) : throw new NotFoundException("No resource " + value);
            }
            return value == null ? null : Unescape(value);
        }

        /// <summary>A colour resource, a drawable given as a colour, or a colour state list (a selector
        /// file: its default colour), as ARGB.</summary>
        internal static int GetColor(int id)
        {
            var known = names.TryGetValue(id, out var name);
            if (known && values.TryGetValue(name, out var value))
            {
                return ParseColor(value.Trim());
            }
            var selector = known && (name.Type is "color" or "drawable") ? Xml(id, name.Type).Root : null;
            var items = selector?.Name.LocalName == "selector" ? selector.Elements("item").ToList() : new List<XElement>();
            var item = items.FirstOrDefault(element => !element.Attributes().Any(attribute => attribute.Name.LocalName.StartsWith("state_"))) ?? items.FirstOrDefault();
            var color = item?.Attributes().FirstOrDefault(attribute => attribute.Name.LocalName == "color")?.Value;
            return color != null ? ParseColor(color)
                : throw new NotFoundException("Resource ID #0x" + id.ToString("x") + (known ? " (" + name.Type + "/" + name.Name + ")" : "") + " is not a colour or colour state list");
        }

        internal static void CheckDrawable(int id)
        {
            if (!names.TryGetValue(id, out var name) || (name.Type != "drawable" && name.Type != "color"))
            {
                throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            }
        }

        internal static XDocument Xml(int id, string type)
        {
            if (!names.TryGetValue(id, out var name) || name.Type != type)
            {
                throw new NotFoundException("Resource ID #0x" + id.ToString("x") + " is not a " + type);
            }
            var directory = Path.Combine(folder, type);
            var file = Directory.Exists(directory)
                ? Directory.GetFiles(directory, "*.xml").FirstOrDefault(path => string.Equals(Path.GetFileNameWithoutExtension(path), name.Name, StringComparison.OrdinalIgnoreCase))
                : null;
            return file != null ? XDocument.Load(file, LoadOptions.SetLineInfo | LoadOptions.SetBaseUri) : throw new NotFoundException("No file " + type + "/" + name.Name + ".xml");
        }

        private static int ParseColor(string value)
        {
            if (value.StartsWith("@color/") || value.StartsWith("@drawable/"))
            {
                return GetColor(IdOf(value));
            }
            var hex = value.TrimStart('#');
            if (hex.Length == 3 || hex.Length == 4)
            {
                hex = string.Concat(hex.Select(digit => new string(digit, 2)));
            }
            var argb = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return (int)(hex.Length == 6 ? argb | 0xFF000000 : argb);
        }

        private static string Unescape(string text)
        {
            return text.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n");
        }
    }
}
