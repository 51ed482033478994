using System;
using System.IO;
using Export_Studio;
using Xunit;

// The device folder is read from the environment and Windows Forms keeps state per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExportStudio.Tests
{
    // A device folder and an output folder of the test's own, removed afterwards.
    public class TestDevice : IDisposable
    {
        protected String Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        protected String Output;

        public TestDevice()
        {
            Output = Path.Combine(Folder, "out") + "/";
            Environment.SetEnvironmentVariable("EXPORT_STUDIO_DEVICE", Folder);
        }

        protected void write(String file, params String[] lines)
        {
            String path = Path.Combine(Folder, file);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
        }

        // Starts the program as its command line does, writing to Output.
        protected void run(params String[] args)
        {
            String[] all = new String[args.Length + 2];
            args.CopyTo(all, 0);
            all[args.Length] = "-output";
            all[args.Length + 1] = Output;
            typeof(Form1).Assembly.EntryPoint.Invoke(null, new object[] { all });
        }

        protected String[] exported(String prefix, String extension)
        {
            DateTime now = DateTime.Now;
            return File.ReadAllLines(Output + prefix + "-Export-" + now.ToString("MMdd") + now.Year + extension);
        }

        public void Dispose()
        {
            if (Directory.Exists(Folder))
            {
                Directory.Delete(Folder, true);
            }
        }
    }
}
