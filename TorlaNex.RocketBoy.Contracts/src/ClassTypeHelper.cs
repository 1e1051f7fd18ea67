/*
 * Maps type names to integer ids and back, so serialized payloads can carry a small id instead of
 * a type name. The static constructor fills both tables once, from an LZMA-compressed embedded
 * resource. GetId is used when writing and GetClassType when reading. An unknown name or id throws
 * ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TorlaNex.RocketBoy.Utilities;
using System.Text;

namespace TorlaNex.RocketBoy.Contracts
{
    public static class ClassTypeHelper
    {
        /// <summary>
        /// Both tables are filled together and only in the static constructor, so each name and its
        /// id appear in both tables or in neither.
        /// </summary>
        static Dictionary<string, int> typeToId;
        static Dictionary<int, string> idToType;

        static ClassTypeHelper()
        {
            typeToId = new Dictionary<string, int>();
            idToType = new Dictionary<int, string>();
            
            using (var resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("TorlaNex.RocketBoy.Contracts.MessageModels.ClassTypeHelperData.dat"))
            {
                using (var msOut = new MemoryStream())
                {
                    LZMACompressor.DecompressStreamLZMA(resourceStream, msOut);
                    msOut.Position = 0;
                    using (var streamReader = new StreamReader(msOut))
                    {
                        var sb = new StringBuilder();
                        int nextChar = -1;
                        string assemblyName = string.Empty;
                        int id = 0;
                        // Each record is a type name, a tab, the id digits and a newline. Read
                        // returns -1 at end of stream, and the > 0 test also stops on a zero
                        // character. A last record without a trailing newline is never added.
                        while ((nextChar = streamReader.Read()) > 0)
                        {
                            if (nextChar == 9) // tab - end of type name
                            {
                                assemblyName = sb.ToString();
                                sb.Length = 0;                            
                            }
                            else if (nextChar == 10) // '\n' - end of class
                            {
                                id = int.Parse(sb.ToString());
                                // Dictionary.Add throws on a repeated name or id. Thrown from the
                                // static constructor, this surfaces as a
                                // TypeInitializationException on first use of the class.
                                typeToId.Add(assemblyName, id);
                                idToType.Add(id, assemblyName);
                                sb.Length = 0;
                            }
                            else
                            {
                                sb.Append((char)nextChar);
                            }
                        }

                        ApplicationLogger.Log(string.Format("ClassTypeHelper initialized with {0} classes", typeToId.Count));
                    }
                }
            }
        }

        /// <summary>
        /// The empty body is enough, because any static member call runs the static constructor
        /// first.
        /// </summary>
        public static void Init()
        {
            // A method we can call so that strange CLR bugs in the ctor of things like
            // Fabric don't bubble to main thread
        }

        public static int GetId(string assemblyName)
        {
            // make sure that future code doesnt end up with lingering dlls
            // so just map them to 2.0.0.0
            assemblyName = assemblyName.Replace("4.0.0.0", "2.0.0.0");

            // Up to three lookups are tried, and each Replace rewrites every occurrence. For a
            // name containing Culture=neutral, the second try uses Culture= and the third puts
            // neutral back.
            if (typeToId.ContainsKey(assemblyName))
                return typeToId[assemblyName];

            // if not found, try if its looking for a system type
            assemblyName = assemblyName.Replace("Culture=neutral", "Culture=");
            if (typeToId.ContainsKey(assemblyName))
                return typeToId[assemblyName];

            // also try the reverse
            assemblyName = assemblyName.Replace("Culture=", "Culture=neutral");
            if (typeToId.ContainsKey(assemblyName))
                return typeToId[assemblyName];

            throw new ArgumentException("Type unknown to precompiler. Make sure it's part of code generation: " + assemblyName);
        }

        public static Type GetClassType(int id)
        {
            if (idToType.ContainsKey(id))
                return Type.GetType(idToType[id]);

            throw new ArgumentException("Id unknown to precompiler. Make sure it's part of code generation: " + id);
        }
    }
}
