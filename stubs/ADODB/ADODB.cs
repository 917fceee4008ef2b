// Stand-in for ADODB (the ADO COM interop assembly), which no registry serves.
// A small working replacement holding only the members that NordaLix.Server.Proxies calls: a
// recordset keeps its fields and rows in memory, Save(stream, adPersistXML) writes them to the
// stream as ADO's persisted rowset XML (s:Schema, then rs:data with one z:row per row, a null
// value left out), and the stream hands that text back through ReadText.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace ADODB
{
    public enum CursorLocationEnum
    {
        adUseClient = 3
    }

    public enum CursorTypeEnum
    {
        adOpenStatic = 3
    }

    public enum LockTypeEnum
    {
        adLockOptimistic = 3
    }

    public enum PersistFormatEnum
    {
        adPersistXML = 1
    }

    [Flags]
    public enum FieldAttributeEnum
    {
        adFldUnspecified = -1,
        adFldIsNullable = 0x20
    }

    /// <summary>
    /// The ADO field types, with ADO's numbers.
    /// </summary>
    public enum DataTypeEnum
    {
        adInteger = 3,
        adSingle = 4,
        adDouble = 5,
        adDate = 7,
        adBoolean = 11,
        adDecimal = 14,
        adTinyInt = 16,
        adUnsignedTinyInt = 17,
        adUnsignedSmallInt = 18,
        adUnsignedInt = 19,
        adBigInt = 20,
        adUnsignedBigInt = 21,
        adBinary = 128,
        adChar = 129,
        adVarWChar = 202
    }

    public interface Field
    {
        /// <summary>
        /// The field's value in the current row.
        /// </summary>
        object Value { get; set; }
    }

    public interface Fields
    {
        /// <summary>
        /// A field by its position (int) or its name (string).
        /// </summary>
        Field this[object Index] { get; }

        void Append(string Name, DataTypeEnum Type, int DefinedSize, FieldAttributeEnum Attrib, object FieldValue);
    }

    public interface Recordset
    {
        CursorLocationEnum CursorLocation { get; set; }
        Fields Fields { get; }
        int RecordCount { get; }
        void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType, LockTypeEnum LockType, int Options);
        void AddNew(object FieldList, object Values);
        void MoveFirst();
        void Save(object Destination, PersistFormatEnum PersistFormat);
    }

    public interface Stream
    {
        /// <summary>
        /// The size in bytes; the text is held as Unicode, two bytes a character.
        /// </summary>
        int Size { get; }
        string ReadText(int NumChars);
        void Close();
    }

    /// <summary>
    /// A client-side recordset: fields appended before Open, rows added with AddNew.
    /// </summary>
    public class RecordsetClass : Recordset, Fields
    {
        private readonly List<FieldClass> fields = new List<FieldClass>();
        private readonly List<object[]> rows = new List<object[]>();
        private int position = -1;

        /// <summary>
        /// Starts at 0 in this stub and changes nothing it does; ADO's default is adUseServer.
        /// </summary>
        public CursorLocationEnum CursorLocation { get; set; }

        public Fields Fields
        {
            get { return this; }
        }

        public int RecordCount
        {
            get { return rows.Count; }
        }

        Field Fields.this[object Index]
        {
            get
            {
                string name = Index as string;
                // Here a name is matched case-sensitively and an unknown name gives null; ADO
                // matches field names without regard to case and raises an error for a name it
                // cannot find.
                return name == null ? fields[Convert.ToInt32(Index)] : fields.Find(f => f.Name == name);
            }
        }

        void Fields.Append(string Name, DataTypeEnum Type, int DefinedSize, FieldAttributeEnum Attrib, object FieldValue)
        {
            fields.Add(new FieldClass(this, fields.Count, Name, Type, DefinedSize, Attrib));
        }

        public void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType, LockTypeEnum LockType, int Options)
        {
            // Source, connection, cursor type, lock type and options are all ignored, and no open
            // state is kept, so a second Open only resets the position; ADO raises an error when
            // an open recordset is opened again.
            position = rows.Count > 0 ? 0 : -1;
        }

        public void AddNew(object FieldList, object Values)
        {
            // FieldList and Values are ignored, so the new row starts with every field null; ADO's
            // AddNew fills the named fields from Values at once.
            rows.Add(new object[fields.Count]);
            position = rows.Count - 1;
        }

        public void MoveFirst()
        {
            position = rows.Count > 0 ? 0 : -1;
        }

        /// <summary>
        /// PersistFormat is ignored here, and Destination must be a StreamClass or the cast at the
        /// end throws; ADO also takes a file name, and writes ADTG when asked for adPersistADTG.
        /// </summary>
        public void Save(object Destination, PersistFormatEnum PersistFormat)
        {
            StringBuilder text = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings { OmitXmlDeclaration = true, Indent = true, IndentChars = "\t" };
            using (XmlWriter w = XmlWriter.Create(text, settings))
            {
                const string s = "uuid:BDC6E3F0-6DA3-11d1-A2A3-00AA00C14882";
                const string dt = "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882";
                const string rs = "urn:schemas-microsoft-com:rowset";
                const string z = "#RowsetSchema";
                w.WriteStartElement("xml");
                w.WriteAttributeString("xmlns", "s", null, s);
                w.WriteAttributeString("xmlns", "dt", null, dt);
                w.WriteAttributeString("xmlns", "rs", null, rs);
                w.WriteAttributeString("xmlns", "z", null, z);

                w.WriteStartElement("Schema", s);
                w.WriteAttributeString("id", "RowsetSchema");
                w.WriteStartElement("ElementType", s);
                w.WriteAttributeString("name", "row");
                w.WriteAttributeString("content", "eltOnly");
                w.WriteAttributeString("updatable", rs, "true");
                foreach (FieldClass field in fields)
                {
                    w.WriteStartElement("AttributeType", s);
                    w.WriteAttributeString("name", field.XmlName);
                    if (field.XmlName != field.Name)
                    {
                        w.WriteAttributeString("name", rs, field.Name);
                    }
                    w.WriteAttributeString("number", rs, (field.Number + 1).ToString(CultureInfo.InvariantCulture));
                    if ((field.Attributes & FieldAttributeEnum.adFldIsNullable) != 0 && field.Attributes != FieldAttributeEnum.adFldUnspecified)
                    {
                        w.WriteAttributeString("nullable", rs, "true");
                    }
                    w.WriteAttributeString("write", rs, "true");
                    w.WriteStartElement("datatype", s);
                    field.WriteDataType(w, dt, rs);
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
                w.WriteStartElement("extends", s);
                w.WriteAttributeString("type", "rs:rowbase");
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();

                w.WriteStartElement("data", rs);
                foreach (object[] row in rows)
                {
                    w.WriteStartElement("row", z);
                    foreach (FieldClass field in fields)
                    {
                        object value = row[field.Number];
                        if (value != null && value != DBNull.Value)
                        {
                            w.WriteAttributeString(field.XmlName, field.Format(value));
                        }
                    }
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndElement();
            }
            ((StreamClass)Destination).Write(text.ToString());
        }

        internal object[] CurrentRow
        {
            get
            {
                if (position < 0)
                {
                    throw new InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted.");
                }
                return rows[position];
            }
        }
    }

    /// <summary>
    /// One column of a <see cref="RecordsetClass"/>; its value is that of the recordset's current row.
    /// </summary>
    internal class FieldClass : Field
    {
        private readonly RecordsetClass recordset;

        internal FieldClass(RecordsetClass recordset, int number, string name, DataTypeEnum type, int definedSize, FieldAttributeEnum attributes)
        {
            this.recordset = recordset;
            Number = number;
            Name = name;
            XmlName = XmlConvert.EncodeLocalName(name) == name ? name : "c" + number;
            Type = type;
            DefinedSize = definedSize;
            Attributes = attributes;
        }

        internal int Number { get; private set; }
        internal string Name { get; private set; }
        internal string XmlName { get; private set; }
        internal DataTypeEnum Type { get; private set; }
        internal int DefinedSize { get; private set; }
        internal FieldAttributeEnum Attributes { get; private set; }

        public object Value
        {
            get { return recordset.CurrentRow[Number]; }
            set { recordset.CurrentRow[Number] = value; }
        }

        /// <summary>
        /// Writes the s:datatype attributes: the XDR type, ADO's own type where XDR has none,
        /// the size in bytes (or characters) and whether it is fixed.
        /// </summary>
        internal void WriteDataType(XmlWriter w, string dt, string rs)
        {
            string xdrType;
            string dbType = null;
            int fixedSize = 0;
            switch (Type)
            {
                case DataTypeEnum.adBoolean: xdrType = "boolean"; fixedSize = 2; break;
                case DataTypeEnum.adTinyInt: xdrType = "i1"; fixedSize = 1; break;
                case DataTypeEnum.adUnsignedTinyInt: xdrType = "ui1"; fixedSize = 1; break;
                case DataTypeEnum.adUnsignedSmallInt: xdrType = "ui2"; fixedSize = 2; break;
                case DataTypeEnum.adInteger: xdrType = "int"; fixedSize = 4; break;
                case DataTypeEnum.adUnsignedInt: xdrType = "ui4"; fixedSize = 4; break;
                case DataTypeEnum.adBigInt: xdrType = "i8"; fixedSize = 8; break;
                case DataTypeEnum.adUnsignedBigInt: xdrType = "ui8"; fixedSize = 8; break;
                case DataTypeEnum.adSingle: xdrType = "r4"; fixedSize = 4; break;
                case DataTypeEnum.adDouble: xdrType = "float"; fixedSize = 8; break;
                case DataTypeEnum.adDecimal: xdrType = "number"; dbType = "decimal"; fixedSize = 16; break;
                case DataTypeEnum.adDate: xdrType = "dateTime"; dbType = "variantdate"; fixedSize = 16; break;
                case DataTypeEnum.adBinary: xdrType = "bin.hex"; break;
                case DataTypeEnum.adChar: xdrType = "string"; dbType = "str"; break;
                default: xdrType = "string"; break;
            }
            w.WriteAttributeString("type", dt, xdrType);
            if (dbType != null)
            {
                w.WriteAttributeString("dbtype", rs, dbType);
            }
            int size = fixedSize > 0 ? fixedSize : DefinedSize;
            if (size > 0)
            {
                w.WriteAttributeString("maxLength", dt, size.ToString(CultureInfo.InvariantCulture));
            }
            if (fixedSize > 0 || Type == DataTypeEnum.adChar)
            {
                w.WriteAttributeString("fixedlength", rs, "true");
            }
        }

        /// <summary>
        /// A value as ADO writes it into a z:row attribute, converted to the field's type.
        /// </summary>
        internal string Format(object value)
        {
            switch (Type)
            {
                case DataTypeEnum.adBoolean:
                    return Convert.ToBoolean(value) ? "True" : "False";
                case DataTypeEnum.adDate:
                    return Convert.ToDateTime(value).ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
                case DataTypeEnum.adSingle:
                case DataTypeEnum.adDouble:
                    return Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture);
                case DataTypeEnum.adBinary:
                    return BitConverter.ToString((byte[])value).Replace("-", "").ToLowerInvariant();
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>
    /// A text stream in memory: a recordset saves into it, ReadText reads from the current position.
    /// </summary>
    public class StreamClass : Stream
    {
        private string text = "";
        private int position;

        public int Size
        {
            get { return text.Length * 2; }
        }

        public string ReadText(int NumChars)
        {
            // Here a negative count makes Substring throw, while ADO takes adReadAll (-1) to read
            // the rest of the text.
            string read = text.Substring(position, Math.Min(NumChars, text.Length - position));
            position += read.Length;
            return read;
        }

        public void Close()
        {
            // Here the stream is emptied and stays usable; after ADO's Close, ReadText raises an
            // error until the stream is opened again.
            text = "";
            position = 0;
        }

        /// <summary>
        /// Replaces the content with a saved recordset, positioned at its start.
        /// </summary>
        internal void Write(string saved)
        {
            text = saved;
            position = 0;
        }
    }
}
