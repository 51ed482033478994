/*
 * Starts the program. With no arguments it runs the main window; otherwise it runs one export
 * straight from the command line, using defaults for any option not given.
 */
using System;
using System.Windows.Forms;

namespace Export_Studio
{
    static class Program
    {
        [STAThread]
        public static void Main(String[] args)
        {
            if (args.Length == 0)
            {
                Application.Run(new Form1());
            }
            else
            {
                String type = "";
                String output = "\\Export-Studio\\Exports\\";
                String extension = ".txt";
                int quantity = 0;

                // Options are read as "-name value" pairs; unknown tokens, including the values
                // themselves and a last option with no value, are ignored.
                for (int t = 0; t + 1 < args.Length; t++)
                {
                    switch (args[t])
                    {
                        case "-type":
                            type = args[t + 1];
                            break;
                        case "-output":
                            output = args[t + 1];
                            break;
                        case "-ext":
                            extension = args[t + 1];
                            break;
                        case "-count":
                            // int.Parse throws on a value that is not a whole number, which ends
                            // the run before any export.
                            quantity = int.Parse(args[t + 1]);
                            break;
                    }
                }
                // For example, "-type sms -count 50" exports up to 50 messages per folder as .txt
                // into the default folder. Without -type, nothing is exported.
                new Export(type, output, extension, quantity);
            }
        }
    }
}
