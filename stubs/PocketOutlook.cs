// Stand-in for the phone's Pocket Outlook contact store: each file in the device folder's
// Contacts subfolder is one contact, read when an OutlookSession is made.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using DeviceStubs;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    /// <summary>
    /// Unlike the Windows Mobile OutlookSession, which implements IDisposable and is disposed after
    /// use on the phone, this stub has no Dispose method.
    /// </summary>
    public class OutlookSession
    {
        private ContactFolder contacts = new ContactFolder();

        public ContactFolder Contacts
        {
            get { return contacts; }
        }
    }

    public class ContactFolder
    {
        private ContactCollection items = new ContactCollection();

        public ContactCollection Items
        {
            get { return items; }
        }
    }

    public class ContactCollection
    {
        private List<Contact> contacts = new List<Contact>();

        internal ContactCollection()
        {
            foreach (String file in Device.entries(Device.folder("Contacts"), false))
            {
                Contact contact = new Contact();
                foreach (KeyValuePair<String, String> f in Device.readFields(file))
                {
                    PropertyInfo member = typeof(Contact).GetProperty(f.Key);
                    if (member == null)
                    {
                        continue;
                    }
                    if (member.PropertyType == typeof(DateTime))
                    {
                        member.SetValue(contact, DateTime.ParseExact(f.Value, "yyyy-MM-dd", CultureInfo.InvariantCulture));
                    }
                    else if (member.PropertyType == typeof(Uri))
                    {
                        member.SetValue(contact, new Uri(f.Value));
                    }
                    else
                    {
                        member.SetValue(contact, f.Value);
                    }
                }
                contacts.Add(contact);
            }
        }

        public int Count
        {
            get { return contacts.Count; }
        }

        public Contact this[int index]
        {
            get { return contacts[index]; }
        }
    }

    // A member that is not given is empty, as on the phone; Birthday 1 January 1601 means none.
    public class Contact
    {
        public DateTime Birthday { get; set; } = new DateTime(1601, 1, 1);
        public Uri WebPage { get; set; }
        public String FirstName { get; set; } = "";
        public String LastName { get; set; } = "";
        public String HomeTelephoneNumber { get; set; } = "";
        public String MobileTelephoneNumber { get; set; } = "";
        public String Email1Address { get; set; } = "";
        public String Nickname { get; set; } = "";
        public String BusinessTelephoneNumber { get; set; } = "";
        public String Business2TelephoneNumber { get; set; } = "";
        public String Home2TelephoneNumber { get; set; } = "";
        public String Email2Address { get; set; } = "";
        public String IM1Address { get; set; } = "";
        public String IM2Address { get; set; } = "";
        public String CompanyTelephoneNumber { get; set; } = "";
        public String Categories { get; set; } = "";
        public String PagerNumber { get; set; } = "";
        public String CarTelephoneNumber { get; set; } = "";
        public String BusinessFaxNumber { get; set; } = "";
        public String HomeFaxNumber { get; set; } = "";
        public String AssistantTelephoneNumber { get; set; } = "";
        public String RadioTelephoneNumber { get; set; } = "";
        public String CompanyName { get; set; } = "";
        public String Department { get; set; } = "";
        public String JobTitle { get; set; } = "";
        public String HomeAddressStreet { get; set; } = "";
        public String HomeAddressCity { get; set; } = "";
        public String HomeAddressState { get; set; } = "";
        public String HomeAddressPostalCode { get; set; } = "";
        public String HomeAddressCountry { get; set; } = "";
        public String BusinessAddressStreet { get; set; } = "";
        public String BusinessAddressCity { get; set; } = "";
        public String BusinessAddressState { get; set; } = "";
        public String BusinessAddressPostalCode { get; set; } = "";
        public String BusinessAddressCountry { get; set; } = "";
        public String OtherAddressStreet { get; set; } = "";
        public String OtherAddressCity { get; set; } = "";
        public String OtherAddressState { get; set; } = "";
        public String OtherAddressPostalCode { get; set; } = "";
        public String OtherAddressCountry { get; set; } = "";
        public String Spouse { get; set; } = "";
        public String Children { get; set; } = "";
        public String AssistantName { get; set; } = "";
    }
}
