/*
 * Covers three helpers. MiddlewareValidation reads rules from XML, and Validate checks a Hashtable
 * of string values against them, throwing MESException with a type for each rule that fails. The
 * Helper DataRow getters return the column value, or the given default for DBNull, a missing
 * column or a column of the wrong type. FileHelper creates a folder, saves text and bytes,
 * overwriting on a second save, and loads them back unchanged.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using Fact.Common;
using Fact.Common.Validation;
using Xunit;

namespace FactCommon.Tests
{
    /// <summary>
    /// Command validation loaded from XML, the DataRow getters and the file helper.
    /// </summary>
    public class ValidationAndHelperTests
    {
        /// <summary>
        /// lot_id must be present and at most 5 characters, and qty must lie in 0..100. max_qty
        /// must pass an expression in which $$name stands for another parameter's value.
        /// </summary>
        private const string Rules =
            "<MiddlewareValidation Version=\"1.0\"><ObjectCommand Name=\"Lot.Add\">"
            + "<Parameter Name=\"lot_id\" DataType=\"string\" Nullable=\"false\" MaxLength=\"5\" />"
            + "<Parameter Name=\"qty\" DataType=\"double\" Nullable=\"true\"><RangeValidation Min=\"0\" Max=\"100\" /></Parameter>"
            + "<Parameter Name=\"max_qty\" DataType=\"double\" Nullable=\"true\">"
            + "<ExpressionValidation Expression=\"$$max_qty &gt;= $$qty\" ErrorMessage=\"max below qty\" /></Parameter>"
            + "</ObjectCommand></MiddlewareValidation>";

        /// <summary>
        /// Every value goes in as a string, so Validate must parse each one by the DataType its
        /// rule declares.
        /// </summary>
        private static Hashtable Command(string lotId, string qty, string maxQty)
        {
            Hashtable values = new Hashtable();
            values["lot_id"] = lotId;
            values["qty"] = qty;
            values["max_qty"] = maxQty;
            return values;
        }

        [Fact]
        public void Validation_AcceptsGoodCommand_RejectsEachBrokenRule()
        {
            MiddlewareValidation rules = MiddlewareValidation.FromXml(Rules);

            // The rules name the command "Lot.Add", so these calls with "lot.add" pass only if the
            // lookup ignores case.
            rules.Validate("lot.add", Command("L1", "10", "20"));
            // Decimals compare as numbers, though "10.5" would also read as a date.
            rules.Validate("lot.add", Command("L1", "10.5", "20"));

            // 150 is above Max 100; "L123456" has 7 characters against MaxLength 5; an empty
            // string counts as null for a non-nullable parameter.
            Assert.Equal(MESExceptionType.ValidationRange,
                Assert.Throws<MESException>(() => rules.Validate("lot.add", Command("L1", "150", "200"))).ExceptionType);
            Assert.Equal(MESExceptionType.ValidationMaxLength,
                Assert.Throws<MESException>(() => rules.Validate("lot.add", Command("L123456", "10", "20"))).ExceptionType);
            Assert.Equal(MESExceptionType.ValidationNull,
                Assert.Throws<MESException>(() => rules.Validate("lot.add", Command("", "10", "20"))).ExceptionType);
            // 9.5 is below 10.5, so the expression fails, and its ErrorMessage becomes the
            // exception message.
            MESException expression = Assert.Throws<MESException>(() => rules.Validate("lot.add", Command("L1", "10.5", "9.5")));
            Assert.Equal(MESExceptionType.ValidationExpression, expression.ExceptionType);
            Assert.Equal("max below qty", expression.Message);
        }

        [Fact]
        public void DataRowGetters_ReturnValuesOrDefaults()
        {
            DataTable table = new DataTable();
            table.Columns.Add("n", typeof(int));
            table.Columns.Add("d", typeof(double));
            table.Columns.Add("t", typeof(DateTime));
            table.Columns.Add("s", typeof(string));
            DataRow full = table.Rows.Add(7, 2.5, new DateTime(2026, 1, 2), "abc");
            // Every column DBNull, so each getter must fall back to its default.
            DataRow empty = table.Rows.Add(DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);

            Assert.Equal(7, Helper.GetIntFromDataRow(full, "n", -1));
            Assert.Equal(2.5, Helper.GetDoubleFromDataRow(full, "d", -1.0));
            Assert.Equal(new DateTime(2026, 1, 2), Helper.GetDatetimeFromDataRow(full, "t", DateTime.MinValue));
            Assert.Equal("abc", Helper.GetStringFromDataRow(full, "s", "none"));

            Assert.Equal(-1, Helper.GetIntFromDataRow(empty, "n", -1));
            // The default may be a nullable double, and null then comes back as is.
            Assert.Null(Helper.GetDoubleFromDataRow(empty, "d", (double?)null));
            Assert.Equal(DateTime.MinValue, Helper.GetDatetimeFromDataRow(empty, "t", DateTime.MinValue));
            Assert.Equal("none", Helper.GetStringFromDataRow(empty, "s", "none"));
            // A missing column and a string column read as int both give the default rather than
            // throwing.
            Assert.Equal(-1, Helper.GetIntFromDataRow(full, "missing", -1));
            Assert.Equal(-1, Helper.GetIntFromDataRow(full, "s", -1));
        }

        [Fact]
        public void FileHelper_SavesAndLoadsTextAndBytesInANewFolder()
        {
            // A fresh folder under the temp path keeps runs apart, and the finally block deletes
            // it even when an assert fails.
            string parent = Path.Combine(Path.GetTempPath(), "fh" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(parent);
            try
            {
                // Returns the full path of the new subfolder, which the later paths build on.
                string dir = FileHelper.CreateDirIfNotExist(parent, "out");
                Assert.True(Directory.Exists(dir));

                string textPath = FileHelper.GetFullPath(dir, "note", "txt");
                FileHelper.SaveFile(textPath, "first");
                // The second save must replace "first" entirely, and the é must round-trip, so
                // saving and loading must use the same encoding.
                FileHelper.SaveFile(textPath, "h\u00e9llo");
                string text;
                FileHelper.LoadFile(textPath, out text);
                Assert.Equal("h\u00e9llo", text);

                string binPath = FileHelper.GetFullPath(dir, "data", "bin");
                // 0 and 255 cover both ends of the byte range.
                FileHelper.SaveFile(binPath, new byte[] { 0, 1, 255 });
                byte[] bytes;
                FileHelper.LoadFile(binPath, out bytes);
                Assert.Equal(new byte[] { 0, 1, 255 }, bytes);
            }
            finally
            {
                Directory.Delete(parent, true);
            }
        }
    }
}
