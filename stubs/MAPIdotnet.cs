// Stand-in for the phone's MAPI message stores: each folder in the device folder's Messages
// subfolder is one store, each folder in a store one message folder, each file there one message.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DeviceStubs;

namespace MAPIdotnet
{
    public enum TableSortOrder
    {
        Descending
    }

    public interface IMAPIMsgStore
    {
        String DisplayName { get; }
        IMAPIFolderID RootFolder { get; }
    }

    public interface IMAPIFolderID
    {
        IMAPIFolder OpenFolder();
    }

    public interface IMAPIFolder
    {
        String DisplayName { get; }
        int NumSubFolders { get; }
        int NumSubItems { get; }
        IMAPIFolderID[] GetSubFolders(int count);
        void SortMessagesByDeliveryTime(TableSortOrder order);
        IMAPIMessage[] GetNextMessages(int count);
    }

    public interface IMAPIMessage
    {
        String Sender { get; }
        IMAPIContact[] Recipients { get; }
        DateTime LocalDeliveryTime { get; }
        String Subject { get; }
    }

    public interface IMAPIContact
    {
        String Name { get; }
    }

    public class MAPI
    {
        private IMAPIMsgStore[] stores;

        public MAPI()
        {
            String[] dirs = Device.entries(Device.folder("Messages"), true);
            stores = new IMAPIMsgStore[dirs.Length];
            for (int x = 0; x < dirs.Length; x++)
            {
                stores[x] = new MsgStore(dirs[x]);
            }
        }

        public IMAPIMsgStore[] MessageStores
        {
            get { return stores; }
        }
    }

    internal class MsgStore : IMAPIMsgStore
    {
        private String path;

        public MsgStore(String path)
        {
            this.path = path;
        }

        public String DisplayName
        {
            get { return Path.GetFileName(path); }
        }

        public IMAPIFolderID RootFolder
        {
            get { return new FolderID(path); }
        }
    }

    internal class FolderID : IMAPIFolderID
    {
        private String path;

        public FolderID(String path)
        {
            this.path = path;
        }

        public IMAPIFolder OpenFolder()
        {
            return new Folder(path);
        }
    }

    internal class Folder : IMAPIFolder
    {
        private String path;
        private String[] subFolders;
        private List<IMAPIMessage> messages = new List<IMAPIMessage>();
        private int next; //Next message GetNextMessages hands out

        public Folder(String path)
        {
            this.path = path;
            subFolders = Device.entries(path, true);
            foreach (String file in Device.entries(path, false))
            {
                messages.Add(new Message(Device.readFields(file)));
            }
        }

        public String DisplayName
        {
            get { return Path.GetFileName(path); }
        }

        public int NumSubFolders
        {
            get { return subFolders.Length; }
        }

        public int NumSubItems
        {
            get { return messages.Count; }
        }

        public IMAPIFolderID[] GetSubFolders(int count)
        {
            IMAPIFolderID[] ids = new IMAPIFolderID[Math.Min(count, subFolders.Length)];
            for (int x = 0; x < ids.Length; x++)
            {
                ids[x] = new FolderID(subFolders[x]);
            }
            return ids;
        }

        // Descending is the only order there is: newest first. Sorting starts the reading anew.
        public void SortMessagesByDeliveryTime(TableSortOrder order)
        {
            messages.Sort((a, b) => b.LocalDeliveryTime.CompareTo(a.LocalDeliveryTime));
            next = 0;
        }

        public IMAPIMessage[] GetNextMessages(int count)
        {
            int taken = Math.Min(count, messages.Count - next);
            IMAPIMessage[] result = messages.GetRange(next, taken).ToArray();
            next += taken;
            return result;
        }
    }

    internal class Message : IMAPIMessage
    {
        private Dictionary<String, String> fields;

        public Message(Dictionary<String, String> fields)
        {
            this.fields = fields;
        }

        public String Sender
        {
            get { return Device.field(fields, "Sender"); }
        }

        public IMAPIContact[] Recipients
        {
            get
            {
                String[] names = Device.field(fields, "Recipients").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                return Array.ConvertAll(names, name => (IMAPIContact)new Recipient(name.Trim()));
            }
        }

        public DateTime LocalDeliveryTime
        {
            get { return DateTime.ParseExact(Device.field(fields, "LocalDeliveryTime"), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }
        }

        public String Subject
        {
            get { return Device.field(fields, "Subject"); }
        }
    }

    internal class Recipient : IMAPIContact
    {
        private String name;

        public Recipient(String name)
        {
            this.name = name;
        }

        public String Name
        {
            get { return name; }
        }
    }
}
