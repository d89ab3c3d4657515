/*
 * Holds one stored file in memory: its name, bytes, size, MIME type, creator, department and owner
 * type. An instance comes from an uploaded HttpPostedFile, from a string saved as UTF-8 text, or
 * from the empty constructor with properties set one by one. Both factory paths set Content and
 * Size together. ToString, ByteToString and StringToByte convert between bytes and text as UTF-8.
 */
using System;
using System.Text;
using System.Web;
using System.IO;
using System.Data.SqlClient;
using System.Data;

namespace ZenviVia.Web.mydisk
{
    /// <summary>
    /// 文件对象类，一个文件对象对应着磁盘中的一个文件
    /// </summary>
    public class Document
    {
        private int _DocumentId;
        private string _Name;
        private string _Description;
        private int _Size;
        private byte[] _Data;
        private string _CreatorId;
        private string _CreatorName;
        private int _CreateYear;
        private string _ContentType;
        private string _DeptId;
        private string _DeptName;
        private string _Type;
        private bool _TemplateAble;
        /// <summary>
        /// Field initializers run in every constructor, so both times start as the moment the
        /// object is built unless set later.
        /// </summary>
        private DateTime _CreateTime = System.DateTime.Now;
        private DateTime _ModifyTime = System.DateTime.Now;

        public Document()
        {
        }

        /// <summary>
        /// Builds through the HttpPostedFile constructor, then sets CreateTime to now again after
        /// the upload has been read.
        /// </summary>
        public static Document FromPostFile(HttpPostedFile file)
        {
            Document document = new Document(file);
            document.CreateTime = System.DateTime.Now;
            return document;
        }

        public Document(HttpPostedFile file)
        {
            // Splitting on backslash keeps only the last path part, so a client path such as
            // C:\docs\a.txt becomes a.txt. A plain name stays as it is.
            string[] fileNameSplit = file.FileName.Split('\\');
            this.Name = fileNameSplit[fileNameSplit.Length - 1];
            this.Size = file.ContentLength;
            // The buffer is sized from ContentLength before the upload stream is read into it.
            this.Content = new byte[this.Size];
            Stream stream = file.InputStream;
            stream.Read(this.Content, 0, this.Size);
            this.ContentType = file.ContentType;
        }

        public int DocumentId
        {
            get { return this._DocumentId; }
            set { this._DocumentId = value; }
        }

        public string Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }

        public string Description
        {
            get { return this._Description; }
            set { this._Description = value; }
        }

        public DateTime CreateTime
        {
            get { return this._CreateTime; }
            set { this._CreateTime = value; }
        }

        public DateTime ModifyTime
        {
            get { return this._ModifyTime; }
            set { this._ModifyTime = value; }
        }

        public int Size
        {
            get { return this._Size; }
            set { this._Size = value; }
        }

        public byte[] Content
        {
            get { return this._Data; }
            set { this._Data = value; }
        }

        public string CreatorId
        {
            get { return this._CreatorId; }
            set { this._CreatorId = value; }
        }

        public string CreatorName
        {
            get { return this._CreatorName; }
            set { this._CreatorName = value; }
        }

        public int CreateYear
        {
            get { return this._CreateYear; }
            set { this._CreateYear = value; }
        }

        public string ContentType
        {
            get { return this._ContentType; }
            set { this._ContentType = value; }
        }

        public string DeptId
        {
            get { return this._DeptId; }
            set
            {
                // Skipping an equal value leaves the field exactly as a plain assignment would.
                if (this._DeptId != value)
                {
                    this._DeptId = value;
                }
            }
        }

        public string DeptName
        {
            get { return this._DeptName; }
            set { this._DeptName = value; }
        }

        public string OwnerType
        {
            get { return this._Type; }
            set { this._Type = value; }
        }

        public bool Templateable
        {
            get { return this._TemplateAble; }
            set { this._TemplateAble = value; }
        }

        /// <summary>
        /// Decodes Content as UTF-8, so the result makes sense only for text. The empty constructor
        /// leaves Content null, and decoding null throws.
        /// </summary>
        public override string ToString()
        {
            return Encoding.UTF8.GetString(this.Content);
        }

        /// <summary>
        /// Example: "ab" gives a two-byte Content and Size 2. Size counts UTF-8 bytes, so non-ASCII
        /// characters make it larger than the string length.
        /// </summary>
        public static Document FromString(string s)
        {
            Document doc = new Document();
            doc.CreateTime = System.DateTime.Now;
            doc.Content = Encoding.UTF8.GetBytes(s);
            doc.Size = doc.Content.Length;
            doc.ContentType = "text/plain";
            return doc;
        }

        public static string ByteToString(byte[] bytes)
        {
            return Encoding.UTF8.GetString(bytes);
        }

        public static byte[] StringToByte(string s)
        {
            return Encoding.UTF8.GetBytes(s);
        }

        /// <summary>
        /// 读取文档的扩展名
        /// </summary>
        /// <returns></returns>
        public string GetExtendName()
        {
            // Returns the text after the last dot, so "report.v2.doc" gives "doc". A name with no
            // dot returns the whole name, and a null Name throws.
            string[] fileSplit = this.Name.Split('.');
            if (fileSplit.Length < 1)
                return "";

            return fileSplit[fileSplit.Length - 1];
        }
    }
}
