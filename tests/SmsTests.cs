/*
 * Tests of the SMS export. They write message files into a stub store named SMS, under Inbox and
 * Sent Items, run the program from its command line and read the dated SMS text file. Inbox
 * messages are listed by sender and sent ones by recipients, each folder newest first and numbered
 * from 0.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace ExportStudio.Tests
{
    public class SmsTests : TestDevice
    {
        private void message(String file, String time, String text)
        {
            // The stub splits "Ann; Bob" on ';' and trims each name, and the export writes the
            // names back as "Ann;Bob;".
            write("Messages/SMS/" + file, "Sender: Ann", "Recipients: Ann; Bob", "LocalDeliveryTime: " + time, "Subject: " + text);
        }

        [Fact]
        public void exportsInboxThenSentItemsNewestFirst()
        {
            message("Inbox/a.txt", "2010-02-03 10:00:00", "later");
            message("Inbox/b.txt", "2010-02-01 09:30:00", "hello");
            message("Sent Items/a.txt", "2010-02-02 08:00:00", "hi both");
            run("-type", "sms", "-ext", ".txt");
            // Inbox: 3 Feb comes before 1 Feb. The times are built as DateTime values because the
            // export prints them in the current culture's format.
            Assert.Equal(new[]
            {
                "INBOX",
                "----------( 0 )----------", "Message Sender: Ann", "Recieved Time: " + new DateTime(2010, 2, 3, 10, 0, 0), "Body: later",
                "----------( 1 )----------", "Message Sender: Ann", "Recieved Time: " + new DateTime(2010, 2, 1, 9, 30, 0), "Body: hello",
                "", "", "OUTBOX",
                "----------( 0 )----------", "Message Recipients: Ann;Bob;", "Recieved Time: " + new DateTime(2010, 2, 2, 8, 0, 0), "Body: hi both"
            }, exported("SMS", ".txt"));
        }

        [Fact]
        public void choosesTheStoreNamedSms()
        {
            // ActiveSync sorts before SMS and Zeta after it, and both hold newer messages, so
            // choosing a store by position or by date would show "Nobody".
            write("Messages/ActiveSync/Inbox/a.txt", "Sender: Nobody", "LocalDeliveryTime: 2010-02-05 10:00:00");
            write("Messages/ActiveSync/Sent Items/a.txt", "Sender: Nobody", "LocalDeliveryTime: 2010-02-05 10:00:00");
            message("Inbox/a.txt", "2010-02-01 10:00:00", "hello");
            message("Sent Items/a.txt", "2010-02-02 10:00:00", "sent");
            write("Messages/Zeta/Inbox/a.txt", "Sender: Nobody", "LocalDeliveryTime: 2010-02-05 10:00:00");
            run("-type", "sms");
            Assert.Contains("Body: hello", exported("SMS", ".txt"));
            Assert.DoesNotContain("Message Sender: Nobody", exported("SMS", ".txt"));
        }

        [Fact]
        public void capsEachFolderByItsOwnSize()
        {
            message("Inbox/a.txt", "2010-02-01 10:00:00", "received");
            message("Sent Items/a.txt", "2010-02-02 10:00:00", "first");
            message("Sent Items/b.txt", "2010-02-03 10:00:00", "second");
            message("Sent Items/c.txt", "2010-02-04 10:00:00", "third");
            run("-type", "sms", "-count", "2");
            String[] bodies = exported("SMS", ".txt").Where(l => l.StartsWith("Body: ")).ToArray();
            // With count 2, the inbox's one message is taken whole, and Sent Items gives its two
            // newest, 4 Feb ("third") then 3 Feb ("second").
            Assert.Equal(new[] { "Body: received", "Body: third", "Body: second" }, bodies);
        }

        [Fact]
        public void aStoreWithoutSentItemsIsReported()
        {
            message("Inbox/a.txt", "2010-02-01 10:00:00", "received");
            Assert.True(FormTests.showsMessage(() => run("-type", "sms")));
            // GetFiles would throw if Output were missing, so the folder must still be created,
            // just left empty.
            Assert.Empty(Directory.GetFiles(Output));
        }
    }
}
