// Stand-in for the Unity engine (UnityEngine): finds a script class by name across the loaded assemblies
// (Unity knows its scripts; here prefab and asset descriptions name them).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class TypeResolver
    {
        private static readonly Dictionary<string, Type> s_Cache = new Dictionary<string, Type>();

        internal static Type Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            lock (s_Cache)
            {
                Type found;
                if (s_Cache.TryGetValue(name, out found)) return found;
                found = Type.GetType(name, false);
                if (found == null)
                {
                    foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        found = a.GetType(name, false);
                        if (found != null) break;
                    }
                }
                // A script's assembly that this domain has not loaded yet (Mono may share an assembly's image with
                // another domain that loaded it, and then does not list it here): the loaded ones' references.
                if (found == null)
                {
                    foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        foreach (AssemblyName reference in a.GetReferencedAssemblies())
                        {
                            try { found = Assembly.Load(reference).GetType(name, false); }
                            catch (Exception) { }
                            if (found != null) break;
                        }
                        if (found != null) break;
                    }
                }
                if (found == null && name.IndexOf('.') < 0)
                {
                    foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        Type[] types;
                        try { types = a.GetTypes(); }
                        catch (ReflectionTypeLoadException e) { types = e.Types; }
                        foreach (Type t in types)
                        {
                            if (t != null && t.Name == name && (t.Namespace == null || t.Namespace.StartsWith("UnityEngine"))) { found = t; break; }
                        }
                        if (found != null) break;
                    }
                }
                if (found != null) s_Cache[name] = found;
                return found;
            }
        }
    }
}
