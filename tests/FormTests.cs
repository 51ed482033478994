/*
 * Tests of the main window. Simple checks build a Form1 and read its combo boxes, fields and menus
 * by control name. Anything that shows a modal window or runs a message loop goes through
 * onOwnThread, which runs it on a new STA thread and rethrows any failure on the test thread.
 * showsMessage and the About test start a Windows Forms timer first, so it can tick inside the
 * modal loop and close the window that came up.
 */
using System;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Export_Studio;
using Xunit;

namespace ExportStudio.Tests
{
    public class FormTests
    {
        private static String[] items(Form form, String name)
        {
            // Turns the combo box items into their strings so they can be compared with string
            // arrays.
            return ((ComboBox)form.Controls[name]).Items.Cast<object>().Select(i => i.ToString()).ToArray();
        }

        private static String[] texts(Menu menu)
        {
            return menu.MenuItems.Cast<MenuItem>().Select(i => i.Text).ToArray();
        }

        // A message loop runs on a thread of its own: Application.Exit, which every export calls,
        // leaves its thread's queue quitting.
        internal static void onOwnThread(ThreadStart test)
        {
            // An exception on another thread would not reach xUnit, so it is kept here and
            // rethrown after Join.
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    test();
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            // Windows Forms controls and dialogs need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
            {
                // Rethrowing through ExceptionDispatchInfo keeps the stack trace from the test
                // thread.
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        // Runs an action on a thread of its own and closes the message box that it shows, if any.
        internal static bool showsMessage(ThreadStart action)
        {
            bool shown = false;
            onOwnThread(() =>
            {
                // This timer ticks only while this thread pumps messages, which a modal loop does.
                // If action returns without running a message loop, the tick never comes and shown
                // stays false.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 100;
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    Form box = Application.OpenForms.Cast<Form>().Last();
                    shown = true;
                    box.Close();
                };
                timer.Start();
                try
                {
                    action();
                }
                finally
                {
                    // Disposing the timer stops it, so no tick can fire after action has returned.
                    timer.Dispose();
                }
            });
            return shown;
        }

        [Fact]
        public void opensWithItsFieldsAndMenus()
        {
            using (Form1 form = new Form1())
            {
                form.Show();
                Assert.Equal(new[] { "Contacts", "SMS" }, items(form, "TypeComboBox"));
                Assert.Equal(new[] { ".csv", ".txt", ".vcf" }, items(form, "OutputComboBox"));
                Assert.Equal("0", form.Controls["txtQuant"].Text);
                // The escaped string is the path \Export-Studio\Exports\.
                Assert.Equal("\\Export-Studio\\Exports\\", form.Controls["textBox1"].Text);
                Assert.Equal(new[] { "Export", "Menu" }, texts(form.Menu));
                Assert.Equal(new[] { "About", "Exit" }, texts(form.Menu.MenuItems[1]));
            }
        }

        [Fact]
        public void smsLeavesOnlyTxtAndContactsBringsAllBack()
        {
            using (Form1 form = new Form1())
            {
                ComboBox type = (ComboBox)form.Controls["TypeComboBox"];
                // Choosing SMS narrows the outputs to .txt, and choosing Contacts again restores
                // all three.
                type.SelectedItem = "SMS";
                Assert.Equal(new[] { ".txt" }, items(form, "OutputComboBox"));
                type.SelectedItem = "Contacts";
                Assert.Equal(new[] { ".csv", ".txt", ".vcf" }, items(form, "OutputComboBox"));
            }
        }

        [Fact]
        public void aboutShowsItsTextAndOkClosesIt()
        {
            onOwnThread(() =>
            {
                using (Form1 form = new Form1())
                {
                    form.Show();
                    String shown = null;
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                    timer.Interval = 100;
                    timer.Tick += (s, e) =>
                    {
                        timer.Stop();
                        Form about = Application.OpenForms.Cast<Form>().First(f => f is About);
                        shown = about.Controls["AboutText"].Text;
                        about.Menu.MenuItems[0].PerformClick();
                    };
                    timer.Start();
                    // Menu > About. The asserts after this click need shown to be set already, so
                    // the test depends on the click not returning until the tick has read
                    // AboutText and pressed OK.
                    form.Menu.MenuItems[1].MenuItems[0].PerformClick();
                    Assert.Contains("Export-Studio", shown);
                    Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is About && f.Visible);
                }
            });
        }

        [Fact]
        public void exitEndsTheApplication()
        {
            onOwnThread(() =>
            {
                Form1 form = new Form1();
                // Shown fires once the form is on screen inside Application.Run. Clicking Menu >
                // Exit there must end the loop, after which no form is left open.
                form.Shown += (s, e) => form.Menu.MenuItems[1].MenuItems[1].PerformClick();
                Application.Run(form);
                Assert.Empty(Application.OpenForms);
            });
        }
    }
}
