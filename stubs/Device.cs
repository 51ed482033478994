// Stand-in for the phone: finds and reads the files that hold its contact store and message stores.
using System;
using System.Collections.Generic;
using System.IO;

namespace DeviceStubs
{
    internal static class Device
    {
        // The device folder is EXPORT_STUDIO_DEVICE, or the current folder when that is unset.
        public static String folder(String name)
        {
            String device = Environment.GetEnvironmentVariable("EXPORT_STUDIO_DEVICE");
            return Path.Combine(String.IsNullOrEmpty(device) ? Directory.GetCurrentDirectory() : device, name);
        }

        // Files or folders in the order of their names; none when the folder does not exist.
        public static String[] entries(String dir, bool folders)
        {
            if (!Directory.Exists(dir))
            {
                return new String[0];
            }
            String[] found = folders ? Directory.GetDirectories(dir) : Directory.GetFiles(dir);
            Array.Sort(found, StringComparer.Ordinal);
            return found;
        }

        // Reads "Name: value" lines.
        public static Dictionary<String, String> readFields(String file)
        {
            Dictionary<String, String> fields = new Dictionary<String, String>();
            foreach (String line in File.ReadAllLines(file))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    fields[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
            }
            return fields;
        }

        public static String field(Dictionary<String, String> fields, String name)
        {
            String value;
            return fields.TryGetValue(name, out value) ? value : "";
        }
    }
}
