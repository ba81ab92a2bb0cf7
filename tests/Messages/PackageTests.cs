/*
 * Round-trips protocol messages through Package. A message is wrapped and turned into bytes, and a
 * second Package built from those bytes alone must recreate the message type, its fields and the
 * header flags. The tests cover plain fields, repeating groups, compression of large bodies, null
 * markers, and frames whose length prefix disagrees with their content.
 */
using System;
using System.Linq;
using Protocol;
using QUABETRO;
using Xunit;
using Package = QUABETRO.Package;

namespace Cubic.Tests.Messages
{
    public class PackageTests
    {
        /// <summary>
        /// Uses "as", so a received message of another type yields null for the caller's assertions
        /// to expose; received is handed out so header fields can be checked too.
        /// </summary>
        private static T RoundTrip<T>(IMessage message, out Package received) where T : class
        {
            byte[] bytes = new Package(message).GetBytes();
            received = new Package(bytes);
            return received.Message as T;
        }

        [Fact]
        public void LoginRequestIsBuiltBackFromTheBytesAlone()
        {
            var req = new CubicLoginREQ { LoginMode = 'L', LoginID = "trader", Service = 0x1000, Certificate = new byte[] { 1, 2, 3 } };

            Package received;
            var back = RoundTrip<CubicLoginREQ>(req, out received);

            Assert.Equal(CubicLoginREQ.MSGCODE, received.MsgCode);
            Assert.False(received.Header.CompressFlag);
            Assert.Equal('L', (char)back.LoginMode);
            Assert.Equal("trader", (string)back.LoginID);
            Assert.Equal(0x1000, (int)back.Service);
            Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])back.Certificate);
            // RequestID is never set in this test, so whatever value the request carries on its
            // own must survive the trip.
            Assert.Equal((long)req.RequestID, (long)back.RequestID);
        }

        [Fact]
        public void GroupItemsComeBackInOrder()
        {
            var ans = new QRYSelfStockItemsANS { QrySelfStockItemsGroup = new QRYSelfStockItemsANS.QrySelfStockItems() };
            ans.QrySelfStockItemsGroup.Add(new QRYSelfStockItemsANS.QrySelfStockItems.QrySelfStockItemsItem { StkID = "600000", ExchID = '1', SequenceNo = 1 });
            ans.QrySelfStockItemsGroup.Add(new QRYSelfStockItemsANS.QrySelfStockItems.QrySelfStockItemsItem { StkID = "000001", ExchID = '2', SequenceNo = 2 });

            Package received;
            var back = RoundTrip<QRYSelfStockItemsANS>(ans, out received);

            // The items are compared as sequences, so both their count and their order must match
            // what was added.
            Assert.Equal(new[] { "600000", "000001" }, back.QrySelfStockItemsGroup.Select(x => (string)x.StkID));
            Assert.Equal(new[] { '1', '2' }, back.QrySelfStockItemsGroup.Select(x => (char)x.ExchID));
            Assert.Equal(new[] { 1, 2 }, back.QrySelfStockItemsGroup.Select(x => (int)x.SequenceNo));
        }

        [Fact]
        public void BodyOverOneHundredBytesIsCompressed()
        {
            string text = new string('x', 400);
            var req = new CubicLoginREQ { CertificateText = text };

            byte[] bytes = new Package(req).GetBytes();
            var received = new Package(bytes);

            Assert.True(received.Header.CompressFlag);
            // 400 repeated characters must come out as a frame shorter than the text itself, which
            // only a compressed body allows.
            Assert.True(bytes.Length < text.Length);
            Assert.Equal(text, (string)((CubicLoginREQ)received.Message).CertificateText);
        }

        [Fact]
        public void ReceivedPackageIsSentAgainAfterItsCompressionIsTurnedOff()
        {
            string text = new string('x', 400);
            var received = new Package(new Package(new CubicLoginREQ { CertificateText = text }).GetBytes());

            // The received header still has CompressFlag set; with compression turned off, the
            // same package must still write a frame that another Package reads back intact.
            received.EnableCompression = false;
            var again = new Package(received.GetBytes());

            Assert.Equal(text, (string)((CubicLoginREQ)again.Message).CertificateText);
        }

        [Fact]
        public void UnsetFieldsAndNullMarkersComeBackAsNull()
        {
            // int.MaxValue and char.MaxValue go out as null markers, so Service and LoginMode come
            // back null. LoginID is set and then cleared, and AuthCode is never set.
            var req = new CubicLoginREQ { LoginID = "trader", Service = int.MaxValue, LoginMode = char.MaxValue };
            req.LoginID = null;

            Package received;
            var back = RoundTrip<CubicLoginREQ>(req, out received);

            Assert.Null(back.LoginID);
            Assert.Null(back.Service);
            Assert.Null(back.LoginMode);
            Assert.Null(back.AuthCode);
            Assert.Null(received.Header.Developer);
        }

        [Fact]
        public void FrameWhoseLengthDoesNotMatchIsRefused()
        {
            byte[] bytes = new Package(new CubicLoginREQ { LoginID = "trader" }).GetBytes();

            // A frame one byte short gives a negative result from ReadFromBuffer rather than an
            // exception.
            Assert.True(new Package().ReadFromBuffer(bytes.Take(bytes.Length - 1).ToArray(), 0) < 0);

            byte[] longer = bytes.Concat(new byte[] { 0 }).ToArray();
            // The first four bytes are rewritten with the longer total, e.g. N + 1 for an N-byte
            // frame. The prefix then matches the buffer but not the parsed content, and the
            // constructor must throw exactly Exception.
            BitConverter.GetBytes((uint)longer.Length).CopyTo(longer, 0);
            Assert.Throws<Exception>(() => new Package(longer));
        }
    }
}
