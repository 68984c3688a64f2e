using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EasyLearn.Tests
{
    /// <summary>
    /// Gives the tests their own settings folder (XDG_CONFIG_HOME), machine registry
    /// (MONO_REGISTRY_PATH) and vocabulary folder, named by HKLM\Software\EasyLearnPC Directory,
    /// and the per-user Run key.
    /// </summary>
    static class TestFolders
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "EasyLearnTests-" + Guid.NewGuid().ToString("N"));
        public static readonly string Vocabulary = Path.Combine(Root, "vocabulary");
        public static readonly string Config = Path.Combine(Root, "config", "EasyLearn");

        static TestFolders()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Registry.LocalMachine.CreateSubKey("Software\\EasyLearnPC").SetValue("Directory", Vocabulary);
            // Windows' per-user Run key, which SettingsForm opens.
            Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run");
        }

        /// <summary>
        /// No saved settings, and Demo.eln alone in the vocabulary folder.
        /// </summary>
        public static void Reset()
        {
            if (Directory.Exists(Root + "/config"))
                Directory.Delete(Root + "/config", true);
            if (Directory.Exists(Vocabulary))
                Directory.Delete(Vocabulary, true);
            Directory.CreateDirectory(Vocabulary);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Demo.eln"), Path.Combine(Vocabulary, "Demo.eln"));
        }
    }
}
