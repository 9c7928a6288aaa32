using LISSDataManager1V0.Models;
using Microsoft.Win32;
using Xunit;

namespace LISSDataManager1V0.Tests
{
    public class ConnectionSettingsTests
    {
        [Fact]
        public void LissSettingsPersistAndThePasswordIsStoredEncrypted()
        {
            TestRegistry.Use();
            var settings = new LissConnectionSettings
            {
                ServerUrl = "http://127.0.0.1:8085/liss",
                UserName = "school",
                Password = "secret-pass"
            };

            var reread = new LissConnectionSettings();

            Assert.Equal("http://127.0.0.1:8085/liss", reread.ServerUrl);
            Assert.Equal("school", reread.UserName);
            Assert.Equal("secret-pass", reread.Password);
            Assert.True(reread.HasConnectionDetails());
            using (var key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Example Vendor\The Timetabler\Settings"))
            {
                var stored = key.GetValue("DO LISS Password").ToString();
                Assert.NotEqual("secret-pass", stored);
                Assert.NotEmpty(stored);
            }
        }
    }
}
