/*
 * Tests of the contacts export. Each test writes contact files into its own device folder and then
 * runs the export, either through the window (it sets Form1's controls by name and clicks the
 * first menu item) or through the program's entry point with run. It then reads back the dated
 * export file with exported, or the per-contact vCard files.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Export_Studio;
using Xunit;

namespace ExportStudio.Tests
{
    public class ContactsTests : TestDevice
    {
        [Fact]
        public void exportsCsvFromTheWindow()
        {
            // The stub turns each "Name: value" line into the Contact property of that name, so
            // the CSV row below gives First, Last, Home, Cell and E-mail in that order.
            write("Contacts/1.txt", "FirstName: Ann", "LastName: Lee", "HomeTelephoneNumber: 555-1", "MobileTelephoneNumber: 555-2", "Email1Address: ann@example.org");
            using (Form1 form = new Form1())
            {
                ((ComboBox)form.Controls["TypeComboBox"]).SelectedItem = "Contacts";
                ((ComboBox)form.Controls["OutputComboBox"]).SelectedItem = ".csv";
                // Output ends in "/", so exported and the file checks can append a file name
                // directly.
                form.Controls["textBox1"].Text = Output;
                // MenuItems[0] is the "Export" item, which opensWithItsFieldsAndMenus checks.
                form.Menu.MenuItems[0].PerformClick();
            }
            Assert.Equal(new[] { "First Name, Last Name, Home Phone, Cell Phone, E-Mail", "Ann, Lee, 555-1, 555-2, ann@example.org" }, exported("Contact", ".csv"));
        }

        [Fact]
        public void windowAsksForWhatIsMissing()
        {
            write("Contacts/1.txt", "FirstName: Ann");
            // The quantity "0" case leaves type and output unselected, and the empty-quantity case
            // selects both, so each case has something missing. Each case must bring up a message
            // that showsMessage closes.
            foreach (String quantity in new[] { "0", "" })
            {
                Assert.True(FormTests.showsMessage(() =>
                {
                    using (Form1 form = new Form1())
                    {
                        form.Controls["textBox1"].Text = Output;
                        form.Controls["txtQuant"].Text = quantity;
                        if (quantity.Length == 0)
                        {
                            ((ComboBox)form.Controls["TypeComboBox"]).SelectedItem = "Contacts";
                            ((ComboBox)form.Controls["OutputComboBox"]).SelectedItem = ".csv";
                        }
                        form.Menu.MenuItems[0].PerformClick();
                    }
                }));
            }
            // Neither case may create the output folder.
            Assert.False(Directory.Exists(Output));
        }

        [Fact]
        public void exportsTxtFromTheCommandLine()
        {
            write("Contacts/1.txt", "FirstName: Ann", "LastName: Lee", "Email1Address: ann@example.org");
            write("Contacts/2.txt", "FirstName: Bob", "MobileTelephoneNumber: 555-3");
            run("-type", "contacts", "-ext", ".txt");
            // Contacts are numbered from 0 in file order, and a member that is not given still
            // prints its label with nothing after it.
            Assert.Equal(new[]
            {
                "----------( 0 )----------", "First Name: Ann", "Last Name: Lee", "Home Phone: ", "Cell Phone: ", "E-Mail: ann@example.org",
                "----------( 1 )----------", "First Name: Bob", "Last Name: ", "Home Phone: ", "Cell Phone: 555-3", "E-Mail: "
            }, exported("Contact", ".txt"));
        }

        [Fact]
        public void exportsOneVcfPerContact()
        {
            write("Contacts/1.txt", "FirstName: Ann", "LastName: Lee", "MobileTelephoneNumber: 555-2", "WebPage: http://ann.example.org/", "CompanyName: Acme", "Birthday: 1980-03-05");
            write("Contacts/2.txt", "FirstName: Bob", "LastName: Ray", "Birthday: 1601-01-01");
            write("Contacts/3.txt", "FirstName: Ann", "LastName: LEE");
            write("Contacts/4.txt", "FirstName: Bob", "LastName: AC/DC");
            // The type is given in capitals, so this run also checks that the type matches
            // regardless of case.
            run("-type", "CONTACTS", "-ext", ".vcf");
            // The vCard files are named Last_First.vcf.
            String[] ann = File.ReadAllLines(Output + "Lee_Ann.vcf");
            Assert.Equal(new[] { "BEGIN:VCARD", "VERSION:2.1", "N:Lee;Ann", "FN:Ann Lee", "TEL;PREF;CELL: 555-2", "URL:http://ann.example.org/", "ORG:Acme", "BDAY:1980-03-05" }, ann.Take(8));
            // Only the start of the REV line is checked, so Ann's card has eight fixed lines, then
            // REV, then END.
            Assert.StartsWith("REV:", ann[8]);
            Assert.Equal("END:VCARD", ann[9]);
            // Members not given write no lines, and a 1601 Birthday means none.
            String[] bob = File.ReadAllLines(Output + "Ray_Bob.vcf");
            // Bob has no phone, URL or company, and his 1601 Birthday stands for none, so his card
            // holds only these four lines, the line at index 4 that is skipped, and END.
            Assert.Equal(new[] { "BEGIN:VCARD", "VERSION:2.1", "N:Ray;Bob", "FN:Bob Ray" }, bob.Take(4));
            Assert.Equal(new[] { "END:VCARD" }, bob.Skip(5));
            // Same names and characters a file name cannot hold overwrite nothing.
            Assert.Contains("N:LEE;Ann", File.ReadAllLines(Output + "LEE_Ann_2.vcf"));
            // The "/" in "AC/DC" would make a folder path, so the file name has "_" in its place,
            // while the N line keeps the name as given.
            Assert.Contains("N:AC/DC;Bob", File.ReadAllLines(Output + "AC_DC_Bob.vcf"));
        }

        [Fact]
        public void vcfAddressesKeepTheirFieldsAndEndTheirLines()
        {
            write("Contacts/1.txt", "FirstName: Ann", "LastName: Lee", "HomeAddressStreet: 1 Main St", "HomeAddressCity: Springfield",
                "BusinessAddressStreet: 2 Work Rd", "BusinessAddressCountry: USA", "OtherAddressCity: Ogdenville");
            run("-type", "contacts", "-ext", ".vcf");
            // Skip(4) passes over BEGIN, VERSION, N and FN, and Take(12) takes three addresses of
            // four lines each. ADR lists two empty fields, then street, city, state, postal code
            // and country, so Home gives ";;1 Main St;Springfield;;;". Each LABEL spreads its
            // fields over three lines, joined by "=0D=0A=", and ends with the country, which is
            // empty for Home and "USA" for Work.
            Assert.Equal(new[]
            {
                "ADR;HOME:;;1 Main St;Springfield;;;", "LABEL;HOME;ENCODING=QUOTED-PRINTABLE:;;1 Main St=0D=0A=", "Springfield=0D=0A=", "",
                "ADR;WORK:;;2 Work Rd;;;;USA", "LABEL;WORK;ENCODING=QUOTED-PRINTABLE:;2 Work Rd=0D=0A=", "=0D=0A=", "USA",
                "ADR;POSTAL:;;;Ogdenville;;;", "LABEL;POSTAL;ENCODING=QUOTED-PRINTABLE:;=0D=0A=", "Ogdenville=0D=0A=", ""
            }, File.ReadAllLines(Output + "Lee_Ann.vcf").Skip(4).Take(12));
        }

        [Fact]
        public void quantityCapsTheContactsAndReplacesTheSameDaysFile()
        {
            write("Contacts/1.txt", "FirstName: Ann");
            write("Contacts/2.txt", "FirstName: Bob");
            run("-type", "contacts", "-ext", ".csv", "-count", "3");
            // With count 3 and only two contacts, the file has 3 lines (header plus two rows), so
            // a count above the number of contacts takes them all.
            Assert.Equal(3, exported("Contact", ".csv").Length);
            // This run writes the same dated file name. A count of 1 leaves only the header and
            // Ann's row, so the file is replaced, not added to.
            run("-type", "contacts", "-ext", ".csv", "-count", "1");
            Assert.Equal(new[] { "First Name, Last Name, Home Phone, Cell Phone, E-Mail", "Ann, , , , " }, exported("Contact", ".csv"));
        }

        [Fact]
        public void anotherTypeWritesNothing()
        {
            write("Contacts/1.txt", "FirstName: Ann");
            run("-type", "calendar", "-ext", ".csv");
            // GetFileSystemEntries throws when the folder is missing, so this test also requires
            // the run to create Output even when it exports nothing.
            Assert.Empty(Directory.GetFileSystemEntries(Output));
        }
    }
}
