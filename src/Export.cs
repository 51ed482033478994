/*
 * Exports device contacts or SMS messages to files in a chosen folder. The whole export runs
 * inside the Export constructor, which stores the settings, makes sure the folder exists and calls
 * exportContacts or exportSMS by type. exportContacts reads Pocket Outlook contacts and writes one
 * CSV or TXT file, or one vCard file per contact. exportSMS reads the SMS message store through
 * MAPIdotnet and writes Inbox and Sent Items into one text file. The folder is joined to file
 * names by plain string concatenation, so it must end with a path separator.
 */
using System;

using System.Windows.Forms;

using System.IO;

using MAPIdotnet;

namespace Export_Studio
{
    public class Export
    {
        private String type; //Export Object Type
        private String outputFolder; //Output Folder
        private String fileExtension; //Output Type
        /// <summary>
        /// Requested item count, where 0 means all. Each export method caps it at the number of
        /// items found and stores the capped value back here.
        /// </summary>
        private int quantity; //Number to output
        private MAPI mapi;
        private IMAPIMsgStore[] stores;

        /// <summary>
        /// Parameters in order are the export type, the output folder, the file extension with its
        /// dot (such as ".csv") and the item count. The folder is created first, so both export
        /// methods can open files in it without checking.
        /// </summary>
        public Export(String t, String oF, String fE, int quant)
        {
            this.type = t;
            this.outputFolder = oF;
            this.fileExtension = fE;
            this.quantity = quant;

            // CreateDirectory also makes any missing parent folders, so the default
            // "\Export-Studio\Exports\" works when nothing exists yet.
            if (!Directory.Exists(outputFolder))
            {
                Directory.CreateDirectory(outputFolder);
            }

            // The type match ignores case, so "Contacts", "contacts" and "SMS" all work. Any other
            // type, including an empty one, exports nothing and never reaches Application.Exit.
            if (type.ToLower().Equals("contacts"))
            {
                exportContacts();
            }
            else if(type.ToLower().Equals("sms"))
            {
                exportSMS();
            }
        }
        /// <summary>
        /// Opens a Pocket Outlook session, takes the first quantity contacts in the collection's
        /// order and writes them in the format chosen by fileExtension. The dated exportFile name
        /// is used by the CSV and TXT branches; the vCard branch names its files after each contact
        /// instead.
        /// </summary>
        public void exportContacts()
        {
            Microsoft.WindowsMobile.PocketOutlook.OutlookSession session = new Microsoft.WindowsMobile.PocketOutlook.OutlookSession();
            Microsoft.WindowsMobile.PocketOutlook.ContactFolder contacts = session.Contacts;

            Microsoft.WindowsMobile.PocketOutlook.ContactCollection co = contacts.Items;



            // Month and day are padded to two digits, then the year. For example, 5 March 2010
            // with ".csv" gives "Contact-Export-03052010.csv".
            String exportFile = this.outputFolder + "Contact-Export-" + DateTime.Now.Month.ToString("00") + DateTime.Now.Day.ToString("00") + DateTime.Now.Year + this.fileExtension;
            
            // Caps the count. With 120 contacts, a request of 0 or 500 becomes 120, while 30 stays
            // 30, so the loops below never index past the collection.
            if (quantity == 0 || quantity > co.Count)
            {
                quantity = co.Count;
            }

            // Removes a file of the same name, such as one left by an earlier export of the same
            // type and format on the same day.
            if(File.Exists(exportFile))
            {
                File.Delete(exportFile);
            }

            // The extension match ignores case. An extension other than .csv, .txt or .vcf writes
            // no file, yet the application still exits below.
            if(this.fileExtension.ToLower().Equals(".csv"))
            {
                #region CSV Implementation

                // Each row holds the same five fields as the header in the same order, joined with
                // ", " and written as they are, without quoting.
                TextWriter csv = new StreamWriter(exportFile);
                csv.WriteLine("First Name, Last Name, Home Phone, Cell Phone, E-Mail");

                for (int c = 0; c < quantity; c += 1)
                {
                    csv.WriteLine(co[c].FirstName + ", "
                        + co[c].LastName + ", "
                        + co[c].HomeTelephoneNumber + ", "
                        + co[c].MobileTelephoneNumber + ", "
                        + co[c].Email1Address);
                }
                csv.Close();

                #endregion
            }
            else if(this.fileExtension.ToLower().Equals(".txt"))
            {
                #region TXT Implementation

                // One block per contact, numbered from 0: a dashed separator line, then one
                // labelled line per field.
                TextWriter txt = new StreamWriter(exportFile);

                for (int x = 0; x < quantity; x++)
                {
                    txt.WriteLine("----------( " + x + " )----------");
                    txt.WriteLine("First Name: " + co[x].FirstName);
                    txt.WriteLine("Last Name: " + co[x].LastName);
                    txt.WriteLine("Home Phone: " + co[x].HomeTelephoneNumber);
                    txt.WriteLine("Cell Phone: " + co[x].MobileTelephoneNumber);
                    txt.WriteLine("E-Mail: " + co[x].Email1Address);
                }
                txt.Close();
                #endregion
            }
            else if(this.fileExtension.ToLower().Equals(".vcf"))
            {
                #region VCARD Export Implementation.
                // Each contact gets its own file named "LastName_FirstName.vcf". Characters that a
                // file name cannot hold become "_", and a name already written in this export gets
                // the contact's number, as in "LastName_FirstName_3.vcf".
                System.Collections.Generic.HashSet<String> vcfNames = new System.Collections.Generic.HashSet<String>(StringComparer.OrdinalIgnoreCase);
                // Each pass writes and closes one complete vCard 2.1 file before the next contact
                // is read.
                for (int x = 0; x < quantity; x++)
                { 
                    // Split breaks the name at every character a file name cannot hold, and Join
                    // glues the pieces with "_". For example, last name "Smith:Jones" and first
                    // name "Ann" give "Smith_Jones_Ann".
                    String vcfName = String.Join("_", (co[x].LastName + "_" + co[x].FirstName).Split(Path.GetInvalidFileNameChars()));
                    // The set ignores case, so "smith_ann" and "Smith_Ann" count as the same name.
                    // The suffix is the contact's position, so two "Smith_Ann" contacts at
                    // positions 2 and 7 give "Smith_Ann.vcf" and "Smith_Ann_7.vcf".
                    if (vcfNames.Contains(vcfName))
                    {
                        vcfName += "_" + x;
                    }
                    vcfNames.Add(vcfName);
                    // A file of the same name from an earlier run is overwritten, because this
                    // StreamWriter constructor replaces an existing file.
                    TextWriter vcf = new StreamWriter(this.outputFolder + vcfName + ".vcf");

                    // In the vCard header, N holds last and first name separated by ";", while FN
                    // is the display form "First Last".
                    vcf.WriteLine("BEGIN:VCARD");
                    vcf.WriteLine("VERSION:2.1");
                    vcf.WriteLine("N:" + co[x].LastName + ";" + co[x].FirstName);
                    vcf.WriteLine("FN:" + co[x].FirstName + " " + co[x].LastName);


                    // From here on, each optional property is written only when its value is
                    // non-empty, so an unset field leaves no line in the card.
                    if (!(co[x].Nickname.Length == 0))
                    {
                        vcf.WriteLine("NICKNAME:" + co[x].Nickname);
                    }

                    if (!(co[x].BusinessTelephoneNumber.Length == 0))
                    {
                        vcf.WriteLine("TEL;PREF;WORK: " + co[x].BusinessTelephoneNumber);
                    }

                    if (!(co[x].Business2TelephoneNumber.Length == 0))
                    {
                        vcf.WriteLine("TEL;WORK: " + co[x].Business2TelephoneNumber);
                    }

                    if (!(co[x].MobileTelephoneNumber.Length == 0))
                    {
                        vcf.WriteLine("TEL;PREF;CELL: " + co[x].MobileTelephoneNumber);
                    }

                    if (!(co[x].HomeTelephoneNumber.Length == 0))
                    {
                        vcf.WriteLine("TEL;PREF;HOME: " + co[x].HomeTelephoneNumber);
                    }

                    if (!(co[x].Home2TelephoneNumber.Length == 0))
                    {
                        vcf.WriteLine("TEL;HOME: " + co[x].Home2TelephoneNumber);
                    }

                    if (!(co[x].Email1Address.Length == 0))
                    {
                        vcf.WriteLine("EMAIL;PREF;INTERNET:" + co[x].Email1Address);
                    }

                    if (!(co[x].Email2Address.Length == 0))
                    {
                        vcf.WriteLine("EMAIL;INTERNET:" + co[x].Email2Address);
                    }

                    if (!(co[x].IM1Address.Length == 0))
                    {
                        vcf.WriteLine("EMAIL;PREF;IM:" + co[x].IM1Address);
                    }

                    if (!(co[x].IM2Address.Length == 0))
                    {
                        vcf.WriteLine("EMAIL;IM:" + co[x].IM2Address);
                    }

                    if (!(co[x].CompanyTelephoneNumber.Length == 0))
                    {
                        vcf.WriteLine("TEL;COMPANY:" + co[x].CompanyTelephoneNumber);
                    }

                    if (!(co[x].Categories.Length == 0))
                    {
                        vcf.WriteLine("CATEGORIES:" + co[x].Categories);
                    }

                    if (!(co[x].PagerNumber.Length == 0))
                    {
                        vcf.WriteLine("TEL;PAGER:" + co[x].PagerNumber);
                    }

                    if (!(co[x].CarTelephoneNumber.Length == 0))
                    {
                        vcf.WriteLine("TEL;CAR:" + co[x].CarTelephoneNumber);
                    }

                    if (!(co[x].BusinessFaxNumber.Length == 0))
                    {
                        vcf.WriteLine("TEL;WORK;FAX:" + co[x].BusinessFaxNumber);
                    }

                    if (!(co[x].HomeFaxNumber.Length == 0))
                    {
                        vcf.WriteLine("TEL;HOME;FAX:" + co[x].HomeFaxNumber);
                    }

                    if (!(co[x].AssistantTelephoneNumber.Length == 0))
                    {
                        vcf.WriteLine("X-MICROSOFT-ASST_TEL:" + co[x].AssistantTelephoneNumber);
                    }

                    if (!(co[x].RadioTelephoneNumber.Length == 0))
                    {
                        vcf.WriteLine("TEL;RADIO:" + co[x].RadioTelephoneNumber);
                    }

                    // WebPage is an object with an AbsoluteUri rather than a string, so it is
                    // tested for null instead of for length.
                    if (!(co[x].WebPage == null))
                    {
                        vcf.WriteLine("URL:" + co[x].WebPage.AbsoluteUri);
                    }

                    if (!(co[x].CompanyName.Length == 0))
                    {
                        vcf.WriteLine("ORG:" + co[x].CompanyName);
                    }

                    if (!(co[x].Department.Length == 0))
                    {
                        vcf.WriteLine("DEPT:" + co[x].Department);
                    }

                    if (!(co[x].JobTitle.Length == 0))
                    {
                        vcf.WriteLine("TITLE:" + co[x].JobTitle);
                    }

                    

                    // Each address line is built from several Write calls. When any part of an
                    // address is given, every ADR part keeps its field, empty or not, and the ADR and
                    // LABEL lines are always ended.
                    bool homeAddress = !((co[x].HomeAddressStreet + co[x].HomeAddressCity + co[x].HomeAddressState + co[x].HomeAddressPostalCode + co[x].HomeAddressCountry).Length == 0);
                    bool businessAddress = !((co[x].BusinessAddressStreet + co[x].BusinessAddressCity + co[x].BusinessAddressState + co[x].BusinessAddressPostalCode + co[x].BusinessAddressCountry).Length == 0);
                    bool otherAddress = !((co[x].OtherAddressStreet + co[x].OtherAddressCity + co[x].OtherAddressState + co[x].OtherAddressPostalCode + co[x].OtherAddressCountry).Length == 0);

                    // For street "1 Main St", city "Springfield", state "IL", postal code "62701"
                    // and country "USA", the line becomes "ADR;HOME:;;1 Main
                    // St;Springfield;IL;62701;USA". The two empty leading fields are the post
                    // office box and the extended address of the vCard ADR structure.
                    if (homeAddress)
                    {
                        vcf.Write("ADR;HOME:;;" + co[x].HomeAddressStreet);
                    }

                    if (homeAddress)
                    {
                        vcf.Write(";" + co[x].HomeAddressCity);
                    }

                    if (homeAddress)
                    {
                        vcf.Write(";" + co[x].HomeAddressState);
                    }

                    if (homeAddress)
                    {
                        vcf.Write(";" + co[x].HomeAddressPostalCode);
                    }

                    if (homeAddress)
                    {
                        vcf.WriteLine(";" + co[x].HomeAddressCountry);
                    }

                    if (homeAddress)
                    {
                        // In quoted-printable text, "=0D=0A" stands for a line break inside the
                        // value, and a trailing "=" is a soft break. The LABEL value therefore
                        // runs on across the next lines and ends at the country line, which has no
                        // trailing "=".
                        vcf.WriteLine("LABEL;HOME;ENCODING=QUOTED-PRINTABLE:;;" + co[x].HomeAddressStreet + "=0D=0A=");
                    }

                    // City and state are tested on their own. Either being non-empty already makes
                    // homeAddress true, so these writes only ever add to a LABEL value that is
                    // already open.
                    if (!(co[x].HomeAddressCity.Length == 0))
                    {
                        vcf.Write(co[x].HomeAddressCity);
                    }

                    if (!(co[x].HomeAddressState.Length == 0))
                    {
                        vcf.Write("," + co[x].HomeAddressState);
                    }

                    if (homeAddress)
                    {
                        vcf.WriteLine(co[x].HomeAddressPostalCode + "=0D=0A=");
                    }

                    if (homeAddress)
                    {
                        vcf.WriteLine(co[x].HomeAddressCountry);
                    }

                    // The work address uses the same ADR and LABEL layout as the home address.
                    if (businessAddress)
                    {
                        vcf.Write("ADR;WORK:;;" + co[x].BusinessAddressStreet);
                    }

                    if (businessAddress)
                    {
                        vcf.Write(";" + co[x].BusinessAddressCity);
                    }

                    if (businessAddress)
                    {
                        vcf.Write(";" + co[x].BusinessAddressState);
                    }

                    if (businessAddress)
                    {
                        vcf.Write(";" + co[x].BusinessAddressPostalCode);
                    }

                    if (businessAddress)
                    {
                        vcf.WriteLine(";" + co[x].BusinessAddressCountry);
                    }

                    if (businessAddress)
                    {
                        vcf.WriteLine("LABEL;WORK;ENCODING=QUOTED-PRINTABLE:;" + co[x].BusinessAddressStreet + "=0D=0A=");
                    }

                    if (!(co[x].BusinessAddressCity.Length == 0))
                    {
                        vcf.Write(co[x].BusinessAddressCity);
                    }

                    if (!(co[x].BusinessAddressState.Length == 0))
                    {
                        vcf.Write("," + co[x].BusinessAddressState);
                    }

                    if (businessAddress)
                    {
                        vcf.WriteLine(co[x].BusinessAddressPostalCode + "=0D=0A=");
                    }

                    if (businessAddress)
                    {
                        vcf.WriteLine(co[x].BusinessAddressCountry);
                    }

                    // Other addresses use the same layout, with the POSTAL type.
                    if (otherAddress)
                    {
                        vcf.Write("ADR;POSTAL:;;" + co[x].OtherAddressStreet);
                    }

                    if (otherAddress)
                    {
                        vcf.Write(";" + co[x].OtherAddressCity);
                    }

                    if (otherAddress)
                    {
                        vcf.Write(";" + co[x].OtherAddressState);
                    }

                    if (otherAddress)
                    {
                        vcf.Write(";" + co[x].OtherAddressPostalCode);
                    }

                    if (otherAddress)
                    {
                        vcf.WriteLine(";" + co[x].OtherAddressCountry);
                    }

                    if (otherAddress)
                    {
                        vcf.WriteLine("LABEL;POSTAL;ENCODING=QUOTED-PRINTABLE:;" + co[x].OtherAddressStreet + "=0D=0A=");
                    }

                    if (!(co[x].OtherAddressCity.Length == 0))
                    {
                        vcf.Write(co[x].OtherAddressCity);
                    }

                    if (!(co[x].OtherAddressState.Length == 0))
                    {
                        vcf.Write("," + co[x].OtherAddressState);
                    }

                    if (otherAddress)
                    {
                        vcf.WriteLine(co[x].OtherAddressPostalCode + "=0D=0A=");
                    }

                    if (otherAddress)
                    {
                        vcf.WriteLine(co[x].OtherAddressCountry);
                    }

                    // A birthday of 1 January 1601 is taken to mean that no birthday is set. The
                    // date is written with zero padding, for example "2010-03-05".
                    if (!co[x].Birthday.Equals(new DateTime(1601, 1, 1, 0, 0, 0)))
                    {
                        vcf.WriteLine("BDAY:" + co[x].Birthday.Year + "-" + co[x].Birthday.Month.ToString("00") + "-" + co[x].Birthday.Day.ToString("00"));
                    }

                    if (!(co[x].Spouse.Length == 0))
                    {
                        vcf.WriteLine("SPOUSE:" + co[x].Spouse);
                    }

                    if (!(co[x].Children.Length == 0))
                    {
                        vcf.WriteLine("CHILDREN:" + co[x].Children);
                    }

                    if (!(co[x].AssistantName.Length == 0))
                    {
                        vcf.WriteLine("X-MICROSOFT-ASSISTANT:" + co[x].AssistantName);
                    }

                    // The timestamp is in UTC with padded parts. For example, 5 March 2010 at 14:07:09
                    // UTC gives "REV:20100305T140709Z".
                    vcf.WriteLine("REV:" + DateTime.UtcNow.ToString("yyyyMMdd'T'HHmmss'Z'", System.Globalization.CultureInfo.InvariantCulture));
                    vcf.WriteLine("END:VCARD");
                    vcf.Close();
                }
                #endregion
            }
            // Quits the application after any contacts export, whatever the format, including a
            // run started from the command line.
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Finds the SMS message store, opens its Inbox and Sent Items folders and writes up to
        /// quantity of the newest messages from each into one text file. The same text layout is
        /// written whatever fileExtension holds.
        /// </summary>
        public void exportSMS()
        {
            mapi = new MAPI();
            stores = mapi.MessageStores;

            // The name is built like the contacts file name. For example, 5 March 2010 gives
            // "SMS-Export-03052010.txt".
            String exportSMSFile = outputFolder + "SMS-Export-" + DateTime.Now.Month.ToString("00") + DateTime.Now.Day.ToString("00") + DateTime.Now.Year + fileExtension;



            // Store 0 is used when no store is named SMS. The name match ignores case, and when
            // several stores match, the last one wins.
            int storeNum = 0;
            for (int x = 0; x < stores.Length; x++)
            {
                //Finds the message store of the SMS service.
                if (stores[x].DisplayName.ToUpper().Equals("SMS"))
                {
                    storeNum = x;
                }
            }

            IMAPIMsgStore store = stores[storeNum];
            IMAPIFolderID folderID = store.RootFolder;
            // Opens the root folder; the line below lists its direct subfolders by asking for
            // exactly NumSubFolders IDs.
            IMAPIFolder folder = folderID.OpenFolder();

            //All the folders available under the root folder.
            IMAPIFolderID[] folderArray = folder.GetSubFolders(folder.NumSubFolders);

            IMAPIFolder inboxFolder = null;
            IMAPIFolder outboxFolder = null;

            //Go through all the folders searching for the Inbox and Sent Items.
            foreach (IMAPIFolderID x in folderArray)
            {
                // Each folder is opened to read its name, which is matched after trimming and
                // ignoring case. If two folders share a name, the later one is kept.
                IMAPIFolder folder1 = x.OpenFolder();

                if (folder1.DisplayName.Trim().ToUpper().Equals("INBOX"))
                {
                    inboxFolder = folder1;
                }
                if (folder1.DisplayName.Trim().ToUpper().Equals("SENT ITEMS"))
                {
                    outboxFolder = folder1;
                }
            }

            // Without both folders there is nothing to export, and the user is told so.
            if (inboxFolder == null || outboxFolder == null)
            {
                MessageBox.Show("No Inbox or Sent Items folder was found.");
                return;
            }

            // Sorting newest first means GetNextMessages below takes the most recent messages.
            inboxFolder.SortMessagesByDeliveryTime(TableSortOrder.Descending);
            outboxFolder.SortMessagesByDeliveryTime(TableSortOrder.Descending);

            // The one requested count is capped separately for each folder. A request of 10 with 4
            // inbox and 25 sent messages reads 4 and 10, and a request of 0 reads all of both.
            int origQuant = quantity;

            if (quantity == 0 || quantity > inboxFolder.NumSubItems)
            {
                quantity = inboxFolder.NumSubItems;
            }

            if (origQuant == 0 || origQuant > outboxFolder.NumSubItems)
            {
                origQuant = outboxFolder.NumSubItems;
            }

            IMAPIMessage[] messages = inboxFolder.GetNextMessages(quantity);
            IMAPIMessage[] messages2 = outboxFolder.GetNextMessages(origQuant);

            if (File.Exists(exportSMSFile))
            {
                File.Delete(exportSMSFile);
            }

            TextWriter txt = new StreamWriter(exportSMSFile);

            // Inbox messages come first, numbered from 0, each with its sender, local delivery
            // time and text.
            txt.WriteLine("INBOX");

            for (int x = 0; x < messages.Length; x++)
            {
                txt.WriteLine("----------( " + x + " )----------");
                txt.WriteLine("Message Sender: " + messages[x].Sender);
                txt.WriteLine("Recieved Time: " + messages[x].LocalDeliveryTime.ToString());
                // The message text is read from the Subject property.
                txt.WriteLine("Body: " + messages[x].Subject);
            }

            // Two blank lines, then the Sent Items messages under the OUTBOX heading, numbered
            // again from 0.
            txt.WriteLine("\r\n\r\nOUTBOX");


            for (int x = 0; x < messages2.Length; x++)
            {
                txt.WriteLine("----------( " + x + " )----------");
                IMAPIContact[] contacts = messages2[x].Recipients;
                txt.Write("Message Recipients: ");
                // Every recipient name is followed by ";", so recipients Ann and Bob give "Message
                // Recipients: Ann;Bob;".
                foreach (IMAPIContact y in contacts)
                {
                    txt.Write(y.Name + ";");
                }
                txt.WriteLine();
                txt.WriteLine("Recieved Time: " + messages2[x].LocalDeliveryTime.ToString());
                txt.WriteLine("Body: " + messages2[x].Subject);
            }

            txt.Close();
            // Quits after a finished SMS export. The early return for missing folders skips this
            // and leaves the application running.
            System.Windows.Forms.Application.Exit();
        }

    }
}
