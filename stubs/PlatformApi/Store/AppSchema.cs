// Stands in for the platform's application package: reads the application definition in schema/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PlatformApi
{
    /// <summary>The application definition file (schema/DalteNix.txt): one item a line, values split by '|'.</summary>
    public class AppSchema
    {
        public class ObjectDef { public string Name; public Guid Guid; public string Table; }
        public class FieldDef
        {
            public string Object; public string Name; public string Type; public Guid Guid;
            public bool IsIdentifier; public string Target; public string Column;
        }
        public class ChoiceDef { public string Object; public string Field; public string Name; public Guid Guid; }
        public class TabDef { public string Name; public Guid Guid; public string Object; }

        public string ApplicationName;
        public Guid ApplicationGuid;
        public List<ObjectDef> Objects = new List<ObjectDef>();
        public List<FieldDef> Fields = new List<FieldDef>();
        public List<ChoiceDef> Choices = new List<ChoiceDef>();
        public List<TabDef> Tabs = new List<TabDef>();
        /// <summary>The other lines (agent, posthandler, massoperation), split into their values.</summary>
        public List<string[]> Handlers = new List<string[]>();

        /// <summary>The naming convention: letters and digits kept, e.g. "S/N" -> "SN".</summary>
        public static string ToSqlName(string name) => new string(name.Where(char.IsLetterOrDigit).ToArray());

        public static AppSchema Load(string path)
        {
            var s = new AppSchema();
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line == "" || line.StartsWith("#"))
                    continue;
                string[] v = line.Split('|').Select(x => x.Trim()).ToArray();
                switch (v[0])
                {
                    case "application":
                        s.ApplicationName = v[1]; s.ApplicationGuid = new Guid(v[2]); break;
                    case "object":
                        s.Objects.Add(new ObjectDef { Name = v[1], Guid = new Guid(v[2]), Table = ToSqlName(v[1]) }); break;
                    case "field":
                        s.Fields.Add(new FieldDef
                        {
                            Object = v[1], Name = v[2], Type = v[3], Guid = new Guid(v[4]), Column = ToSqlName(v[2]),
                            IsIdentifier = v.Length > 5 && v[5] == "identifier", Target = v.Length > 6 ? v[6] : null
                        });
                        break;
                    case "choice":
                        s.Choices.Add(new ChoiceDef { Object = v[1], Field = v[2], Name = v[3], Guid = new Guid(v[4]) }); break;
                    case "tab":
                        s.Tabs.Add(new TabDef { Name = v[1], Guid = new Guid(v[2]), Object = v.Length > 3 ? v[3] : null }); break;
                    default:
                        s.Handlers.Add(v); break;
                }
            }
            return s;
        }

        /// <summary>Finds schema/DalteNix.txt in the program's folder or the nearest folder above it.</summary>
        public static string DefaultPath()
        {
            for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                string p = Path.Combine(d.FullName, "schema", "DalteNix.txt");
                if (File.Exists(p))
                    return p;
            }
            throw new FileNotFoundException("schema/DalteNix.txt not found above " + AppDomain.CurrentDomain.BaseDirectory);
        }

        public static AppSchema LoadDefault() => Load(DefaultPath());
    }
}
