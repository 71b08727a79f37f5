using NORTAVIO.Utility;
using Xunit;

namespace NORTAVIO.Tests
{
    public class HexConvertTests
    {
        [Fact]
        public void RoundTrip()
        {
            Assert.Equal(new byte[] { 0x0A, 0xFF }, HexConvert.fromHexString(HexConvert.toHexString(new byte[] { 0x0A, 0xFF }, null)));
        }
    }
}
