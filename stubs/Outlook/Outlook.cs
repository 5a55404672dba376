// Stand-in for Outlook, which can't run here: plain classes, not COM, with only the members that
// Start.cs calls. The default Contacts folder is the text file named by OUTLOOK_CONTACTS, one item
// a line: six fields separated by ';' make a ContactItem, any other non-empty line is an item
// that is not a contact (a distribution list's name, say).
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders
    {
        olFolderContacts = 10
    }

    public class Application
    {
        public _NameSpace GetNamespace(string type)
        {
            return new _NameSpace();
        }
    }

    public class _NameSpace
    {
        public void Logon(object profile, object password, object showDialog, object newSession)
        {
        }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folder)
        {
            return new MAPIFolder(Environment.GetEnvironmentVariable("OUTLOOK_CONTACTS"));
        }

        public void Logoff()
        {
        }
    }

    public class MAPIFolder
    {
        public MAPIFolder(string path)
        {
            Items = new Items();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] fields = line.Split(';');
                if (fields.Length == 6)
                    Items.Add(new ContactItem
                    {
                        FirstName = fields[0],
                        LastName = fields[1],
                        CompanyName = fields[2],
                        Email1Address = fields[3],
                        BusinessTelephoneNumber = fields[4],
                        MobileTelephoneNumber = fields[5]
                    });
                else if (line.Trim() != "")
                    Items.Add(line);
            }
        }

        public Items Items { get; }
    }

    public class Items
    {
        private readonly List<object> list = new List<object>();

        internal void Add(object item)
        {
            list.Add(item);
        }

        public int Count
        {
            get { return list.Count; }
        }

        // Outlook counts items from 1.
        public object this[object index]
        {
            get { return list[Convert.ToInt32(index) - 1]; }
        }
    }

    public class ContactItem
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }
        public string Email1Address { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
    }
}
