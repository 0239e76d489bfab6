/*
 * Checks two library pieces: the MD5 helpers against the well-known digest of "abc", and that
 * autoUpgradeRet maps JSON to and from its lowercase wire names.
 */
using KzMemberPay.Model.Professional;
using MarketingAdministrationCommon.Common;
using Newtonsoft.Json;
using Xunit;

namespace KzTests
{
    public class LibraryTests
    {
        [Fact]
        public void Md5HelpersGiveTheDigestsOfAbc()
        {
            // The 16-character form is characters 8 to 23 of the 32-character digest, uppercased:
            // 900150983cd24fb0d6963f7d28e17f72 gives 3CD24FB0D6963F7D.
            Assert.Equal("3C08941968B087E2", Md5Secret.Md5EncryptBy16Bit("abc"));
            Assert.Equal("90DAD17FCFF9DC007EECF3757E79146E", Md5Secret.Md5EncryptBy32Bit("abc"));
            Assert.Equal("9098b617171e5464c43a69093fed6963", Md5Secret.Md5HexEncryptBy32Bit("abc"));
        }

        [Fact]
        public void AutoUpgradeReplyMapsByItsWireNames()
        {
            var ret = JsonConvert.DeserializeObject<autoUpgradeRet>(
                "{\"retCode\":\"0000\",\"resultMsg\":\"ok\",\"result\":{\"currentVersion\":\"V1.0.1\",\"upVersion\":\"V1.0.2\"}}");
            Assert.Equal("0000", ret.retCode);
            Assert.Equal("V1.0.2", ret.result.upVersion);
            // Serializing writes the same property names back, so the mapping holds both ways.
            Assert.Contains("\"upVersion\":\"V1.0.2\"", JsonConvert.SerializeObject(ret));
        }
    }
}
