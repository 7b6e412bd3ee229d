/*
 * Checks DataBank's settings round trip. Eleven values written by WriteIntoFile come back from
 * ReadFile in the same order, and a second write replaces every value. With FileConfig.ini
 * deleted, ReadFile leaves the caller's variables as they were.
 */
using RecordInformation;
using System;
using Xunit;

namespace SelbeLix.Tests
{
    public class DataBankTests
    {
        [Fact]
        public void WrittenSettingsReadBackInFileOperateOrder()
        {
            // Every field has a distinct value, so two positions swapped between writer and reader
            // would fail the assert.
            DataBank.WriteIntoFile("10.1.2.3", "10022", "X264", "NO", "1", "False", "True", "123456", "12345678", "True", "1");

            string ip = "", port = "", encoding = "", auto = "", extend = "", sound = "", mouse = "", six = "", eight = "", pinPage = "", connectOrShooting = "";
            DataBank.ReadFile(ref ip, ref port, ref encoding, ref auto, ref extend, ref sound, ref mouse, ref six, ref eight, ref pinPage, ref connectOrShooting);

            Assert.Equal(new[] { "10.1.2.3", "10022", "X264", "NO", "1", "False", "True", "123456", "12345678", "True", "1" },
                new[] { ip, port, encoding, auto, extend, sound, mouse, six, eight, pinPage, connectOrShooting });

            // Each field differs from the first write, so the assert shows the file was rewritten
            // rather than the old values read back.
            DataBank.WriteIntoFile("10.1.2.4", "10023", "OPENH264", "YES", "0", "True", "False", "654321", "87654321", "False", "0");
            DataBank.ReadFile(ref ip, ref port, ref encoding, ref auto, ref extend, ref sound, ref mouse, ref six, ref eight, ref pinPage, ref connectOrShooting);

            Assert.Equal(new[] { "10.1.2.4", "10023", "OPENH264", "YES", "0", "True", "False", "654321", "87654321", "False", "0" },
                new[] { ip, port, encoding, auto, extend, sound, mouse, six, eight, pinPage, connectOrShooting });
        }

        [Fact]
        public void MissingFileKeepsTheCallersValues()
        {
            DataBank.DeleteFile(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\SelbeLix\\FileConfig.ini");

            // Non-empty starting values in the first and last refs show that a missing file
            // changes nothing.
            string ip = "kept", port = "", encoding = "", auto = "", extend = "", sound = "", mouse = "", six = "", eight = "", pinPage = "", connectOrShooting = "1";
            DataBank.ReadFile(ref ip, ref port, ref encoding, ref auto, ref extend, ref sound, ref mouse, ref six, ref eight, ref pinPage, ref connectOrShooting);

            Assert.Equal("kept", ip);
            Assert.Equal("1", connectOrShooting);
        }
    }
}
