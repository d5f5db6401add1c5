/*
 * Checks Config.ParseJsonStringToData, which reads a reply from a URI. The tests write the reply
 * to a temporary file and pass its file URI, so no server is needed. They require keys to become
 * string columns in order of first appearance, a row missing a key to hold DBNull, and commas,
 * brackets and braces inside a value to stay part of that value.
 */
using System;
using System.Data;
using System.IO;
using Xunit;

namespace OBRIDOR.Tests
{
    public class ConfigTests
    {
        static DataTable Parse(string reply)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, reply);
            // The finally block deletes the file even when parsing throws.
            try { return new Config().ParseJsonStringToData(new Uri(file).AbsoluteUri); }
            finally { File.Delete(file); }
        }

        [Fact]
        public void FlatJsonBecomesATableOfStrings()
        {
            DataTable dt = Parse("[{\"cC\":\"1\",\"DatetimeCreate\":\"2026-12-01 08:00:00\"},{\"PalletID\":\"P001\",\"Location\":\"Dock 1, bay [2] {3},{4}\"}]");

            Assert.Equal(new[] { "cC", "DatetimeCreate", "PalletID" }, new[] { dt.Columns[0].ColumnName, dt.Columns[1].ColumnName, dt.Columns[2].ColumnName });
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal("2026-12-01 08:00:00", dt.Rows[0]["DatetimeCreate"]);
            Assert.Equal(DBNull.Value, dt.Rows[0]["PalletID"]);
            Assert.Equal("P001", dt.Rows[1]["PalletID"]);
            Assert.Equal("Dock 1, bay [2] {3},{4}", dt.Rows[1]["Location"]);
        }

        [Fact]
        public void EmptyReplyGivesNoRow()
        {
            DataTable dt = Parse("[]");

            Assert.Empty(dt.Rows);
            Assert.Empty(dt.Columns);
        }
    }
}
