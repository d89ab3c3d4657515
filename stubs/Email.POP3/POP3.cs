// Stand-in for the POP3 component Email.POP3 (outside code, not served by any registry): the members that Mails.cs
// uses, handing the protocol on to MailKit's Pop3Client. The server may be given as "host:port" (port 110 otherwise).
// Message numbers are 1-based as POP3 counts them; messages marked by DeleteMessage go when Close() quits.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MailKit.Net.Pop3;
using MailKit.Security;
using MimeKit;

namespace Email.POP3
{
    public class POP3
    {
        readonly Pop3Client client = new Pop3Client();
        readonly string server, user, password;
        public int TotalMailCount;

        public POP3(string server, string user, string password)
        {
            this.server = server;
            this.user = user;
            this.password = password;
        }

        public bool Connect()
        {
            try
            {
                string[] hostPort = (server ?? "").Split(':');
                client.Connect(hostPort[0], hostPort.Length > 1 ? int.Parse(hostPort[1]) : 110, SecureSocketOptions.None);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool IsAPOPSupported
        {
            get { return client.IsConnected && (client.Capabilities & Pop3Capabilities.Apop) != 0; }
        }

        /// <summary>APOP when the server offers it (MailKit tries it first), else the plain login.</summary>
        public bool SecureLogin()
        {
            return Login();
        }

        public bool Login()
        {
            try
            {
                client.Authenticate(user ?? "", password ?? "");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void QueryServer()
        {
            TotalMailCount = client.GetMessageCount();
        }

        public string GetID(int index)
        {
            return client.GetMessageUid(index - 1);
        }

        public EmailMessage GetMessage(int index, bool headersOnly)
        {
            return new EmailMessage(client.GetMessage(index - 1), client.GetMessageSize(index - 1));
        }

        public void DeleteMessage(int index)
        {
            client.DeleteMessage(index - 1);
        }

        public void Close()
        {
            if (client.IsConnected) client.Disconnect(true);
        }
    }

    public class EmailMessage
    {
        readonly MimeMessage message;
        public readonly List<Attachment> Attachments;
        public readonly object Size;

        public EmailMessage(MimeMessage message, int size)
        {
            this.message = message;
            Size = size;
            Attachments = message.Attachments.Select(a => new Attachment(a)).ToList();
        }

        public bool IsAnyAttachments { get { return Attachments.Count > 0; } }
        public string Subject { get { return message.Subject ?? ""; } }
        public string Date { get { return message.Headers[HeaderId.Date]; } }
        public string From { get { return message.From.ToString(); } }
        public string To { get { return message.To.ToString(); } }
        public string Cc { get { return message.Cc.ToString(); } }
        public string ContentType { get { return message.Body.ContentType.MimeType; } }
        public string Charset { get { return message.Body.ContentType.Charset; } }

        public string GetBody()
        {
            return message.HtmlBody ?? message.TextBody ?? "";
        }

        public string GetCustomHeader(string name)
        {
            return message.Headers[name];
        }

        public override string ToString()
        {
            return message.ToString();
        }
    }

    public class Attachment
    {
        readonly MimeEntity entity;
        readonly MimeMessage inner;
        public readonly List<Attachment> Attachments = new List<Attachment>();

        public Attachment(MimeEntity entity)
        {
            this.entity = entity;
            MessagePart mp = entity as MessagePart;
            inner = mp == null ? null : mp.Message;
            if (inner != null) Attachments = inner.Attachments.Select(a => new Attachment(a)).ToList();
        }

        MimePart Part { get { return entity as MimePart; } }
        public string ContentTransferEncoding { get { return Part == null ? "" : Part.ContentTransferEncoding.ToString(); } }
        public string ContentType { get { return entity.ContentType.MimeType; } }
        public long EstimatedSize { get { return Part == null || Part.Content == null ? 0 : Part.Content.Stream.Length; } }
        public string FileName { get { return Part == null ? null : Part.FileName; } }
        public string HtmlBody { get { return inner == null ? null : inner.HtmlBody; } }
        public string TextBody { get { return inner == null ? null : inner.TextBody; } }
        public bool IsAnyAttachments { get { return Attachments.Count > 0; } }
        public bool IsFileAttachment { get { return FileName != null; } }

        public void Save(string path)
        {
            using (FileStream f = File.Create(path)) Part.Content.DecodeTo(f);
        }
    }
}
