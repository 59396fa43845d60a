/*
 * Helpers for embedded resources: GetDictionaryEntryStream finds a stream resource by key in an
 * assembly, and Pump copies one stream into another.
 */
using System;
using System.Linq;
using System.Collections;
using System.Resources;

namespace Net.DalbeTor.SOLLETIX.Datapage
{
    public class FileOperation
    {
        public static System.IO.Stream GetDictionaryEntryStream(string dicEntryKeyName, System.Reflection.Assembly asmb)
        {
            // Reads the resource set named after the assembly with a ".g" suffix; the key match
            // ignores case, and the result is null when nothing matches or the value is not a
            // Stream.
            ResourceManager resourceManager = new ResourceManager(asmb.GetName().Name + ".g", asmb);
            ResourceSet resourceSet = resourceManager.GetResourceSet(System.Globalization.CultureInfo.CurrentCulture, true, true);
            var res = from p in resourceSet.Cast<DictionaryEntry>()
                      where p.Key.ToString().Equals(dicEntryKeyName, StringComparison.CurrentCultureIgnoreCase)
                      select p.Value;
            return (res.FirstOrDefault() as System.IO.Stream);
        }

        public static void Pump(System.IO.Stream input, System.IO.Stream output)
        {
            int n;
            // Copies in 4096-byte chunks until Read returns 0; neither stream is flushed, rewound
            // or closed.
            byte[] buffer = new byte[4096];
            while ((n = input.Read(buffer, 0, buffer.Length)) != 0) output.Write(buffer, 0, n);
        }
    }
}
