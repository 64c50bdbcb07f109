/*
 * Loads assemblies the runtime cannot resolve from DLLs embedded as resources of the executing
 * assembly, and keeps each loaded one in a static dictionary keyed by resource name so later
 * requests reuse it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

#pragma warning disable 0649
      internal class Module {
        static Dictionary<string, Assembly> assemblies;

        static Assembly OnResolveAssembly(object sender, ResolveEventArgs args) {
          // Only the simple name is kept, so requests for any version or culture map to the same
          // resource.
          string assemblyName = "Vitevic.EmbeddedAssembly." + new AssemblyName(args.Name).Name + ".dll";

          if (assemblies.ContainsKey(assemblyName))
            return assemblies[assemblyName];

          using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(assemblyName)) {
            if (stream != null) {
              byte[] assemblyData = new byte[stream.Length];
              stream.Read(assemblyData, 0, assemblyData.Length);
              Assembly result = Assembly.Load(assemblyData);
              assemblies[assemblyName] = result;
              return result;
            }
            return null;
          }
        }
      }
