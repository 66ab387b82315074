/*
 * Tests the settings layer: typed registry reads and writes, AES encoding of stored text, and how
 * UserSettings edits are made. Changes go through a write copy taken from the shared settings and
 * reach them only on Save. Save raises Changed and runs the save delegates.
 */
using System;
using System.Security.Cryptography;
using WellaFen.RennoVik.Classes;
using Xunit;

namespace WellaFen.RennoVik.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void RegistryValuesComeBackInTheDefaultsType()
        {
            // A fresh key under Tests each run, so nothing is stored there yet.
            string key = @"Tests\" + Guid.NewGuid().ToString("N");
            bool isUserValue;
            // With nothing stored the default comes back and isUserValue is false.
            Assert.Equal((short)7, AppSettings.GetRegistryValue(key, "Port", (short)7, out isUserValue));
            Assert.False(isUserValue);

            AppSettings.SetRegistryValue(key, "Port", (short)8080);
            AppSettings.SetRegistryValue(key, "Binary", DateTime.MaxValue.ToBinary());
            AppSettings.SetRegistryValue(key, "Flag", true);
            AppSettings.SetRegistryValue(key, "Answer", BooleanEx.No);
            // Values come back in the type of the default: 8080 reads as a short with a short
            // default and as "8080" with a string default.
            Assert.Equal((short)8080, AppSettings.GetRegistryValue(key, "Port", (short)0, out isUserValue));
            Assert.True(isUserValue);
            Assert.Equal(DateTime.MaxValue.ToBinary(), AppSettings.GetRegistryValue(key, "Binary", 0L));
            Assert.Equal(true, AppSettings.GetRegistryValue(key, "Flag", false));
            Assert.Equal(BooleanEx.No, AppSettings.GetRegistryValue(key, "Answer", BooleanEx.Undefined));
            Assert.Equal("8080", AppSettings.GetRegistryValue(key, "Port", ""));
        }

        [Fact]
        public void CryptographyRoundTripAndBadData()
        {
            string encoded = CryptographyHelper.EncodeToBase64(CryptographyAlgo.AES, "ProxyPwd", "sécret");
            Assert.NotEqual("sécret", encoded);
            // Decoding with the same key name gives back the non-ASCII text unchanged.
            Assert.Equal("sécret", CryptographyHelper.DecodeFromBase64(CryptographyAlgo.AES, "ProxyPwd", encoded));
            // The IV is random, and a wrong key meets a valid padding now and then: the wrong key is
            // tried on a value made once with "ProxyPwd", whose padding it fails.
            const string made = "0neWWgFLgoWRFGE7Omjqcihmon3nAS/5PcCooUcvZ0g=";
            Assert.Equal("sécret", CryptographyHelper.DecodeFromBase64(CryptographyAlgo.AES, "ProxyPwd", made));
            Assert.ThrowsAny<CryptographicException>(() => CryptographyHelper.DecodeFromBase64(CryptographyAlgo.AES, "Other", made));
            // Text that is not base64, and a short valid base64 value, both end in
            // CryptographicException too.
            Assert.ThrowsAny<CryptographicException>(() => CryptographyHelper.DecodeFromBase64(CryptographyAlgo.AES, "ProxyPwd", "not base64!"));
            Assert.ThrowsAny<CryptographicException>(() => CryptographyHelper.DecodeFromBase64(CryptographyAlgo.AES, "ProxyPwd", "AAAA"));
        }

        [Fact]
        public void EditsAreSavedEncodedAndNotifyListeners()
        {
            UserSettings root = Program.UserSettings;
            string oldServer = root.ProxyServer, oldPwd = root.ProxyPwd;
            // The shared instance rejects direct writes; changes have to go through
            // CreateWriteInstance.
            Assert.Throws<ApplicationException>(() => root.ProxyServer = "x");
            int changed = 0, saved = 0;
            EventHandler onChanged = (s, e) => changed++;
            root.Changed += onChanged;
            try
            {
                UserSettings edit = root.CreateWriteInstance();
                edit.AddSaveDelegate("test", () => saved++);
                edit.ProxyServer = "proxy.test";
                edit.ProxyPwd = "pw";
                // Before Save the edit is held apart, so root still shows the old server.
                Assert.Equal(oldServer, root.ProxyServer);
                // Save copies both values to root, raises Changed once and runs the save delegate
                // once.
                edit.Save();
                Assert.Equal(1, changed);
                Assert.Equal(1, saved);
                Assert.Equal("proxy.test", root.ProxyServer);
                Assert.Equal("pw", root.ProxyPwd);
                // The raw stored ProxyPwd is not "pw", so the password is kept encoded.
                Assert.NotEqual("pw", AppSettings.GetRegistryValue("", "ProxyPwd", ""));

                // Assigning the value in force records nothing; save delegates still run.
                UserSettings again = root.CreateWriteInstance();
                again.ProxyServer = "proxy.test";
                again.AddSaveDelegate("test", () => saved++);
                again.Save();
                Assert.Equal(1, changed);
                Assert.Equal(2, saved);
            }
            finally
            {
                // Unhooks the handler and writes the old proxy values back through a write copy,
                // leaving the settings as they were before the test.
                root.Changed -= onChanged;
                UserSettings restore = root.CreateWriteInstance();
                restore.ProxyServer = oldServer;
                restore.ProxyPwd = oldPwd;
                restore.Save();
            }
        }
    }
}
