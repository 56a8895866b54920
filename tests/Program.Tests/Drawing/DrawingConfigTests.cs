/*
 * Checks two parts of the drawing settings and a storage ring. The first test fills the static
 * AppConfigHelper.curCfg, saves it, and reads Config.xml back with a plain XmlSerializer. The
 * second test reaches the private ConfigBinder and checks which types it lets through.
 * CircularStorageTests writes entries into a fixed-size ring and reads them back by the positions
 * Write returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;
using Xunit;

namespace Program.Tests.Drawing
{
    public class DrawingConfigTests
    {
        [Fact]
        public void SaveCfg_WritesConfigXmlThatReadsBackTheSameSettings()
        {
            // SaveCfg writes into the app's base directory, so the test reads and later deletes
            // that same file.
            var path = AppDomain.CurrentDomain.BaseDirectory + "Config.xml";
            AppConfigHelper.curCfg = new AppConfigHelper.Config
            {
                Language = "/Resources/Language/German.xaml",
                ColorType = 4,
                LineEndArrowCount = 7,
                LnkList = new List<LnkClass> { new LnkClass { Name = "calc", Path = "C:\\calc.exe", Icon = "calc.png" } },
                ExtandList = new List<SubModule> { new SubModule { Name = "overlay" } }
            };
            try
            {
                AppConfigHelper.SaveCfg();

                AppConfigHelper.Config read;
                // Reading with a fresh XmlSerializer instead of AppConfigHelper shows the file
                // itself is plain Config XML.
                using (var stream = File.OpenRead(path))
                    read = (AppConfigHelper.Config)new XmlSerializer(typeof(AppConfigHelper.Config)).Deserialize(stream);
                Assert.Equal("/Resources/Language/German.xaml", read.Language);
                Assert.Equal(4, read.ColorType);
                Assert.Equal(7, read.LineEndArrowCount);
                Assert.Equal("C:\\calc.exe", Assert.Single(read.LnkList).Path);
                Assert.Equal("overlay", Assert.Single(read.ExtandList).Name);
            }
            finally
            {
                // Deleting in finally stops a later run from picking up this file.
                File.Delete(path);
            }
        }

        [Fact]
        public void ConfigBinder_AdmitsOnlyTheConfigTypes()
        {
            var binderType = typeof(AppConfigHelper).GetNestedType("ConfigBinder", BindingFlags.NonPublic);
            // Passing true lets Activator use the binder's non-public constructor.
            var binder = (SerializationBinder)Activator.CreateInstance(binderType, true);
            // Passes the assembly and type full names the way a formatter does when it resolves a
            // stored type.
            Type Bind(Type t) => binder.BindToType(t.Assembly.FullName, t.FullName);

            Assert.Equal(typeof(AppConfigHelper.Config), Bind(typeof(AppConfigHelper.Config)));
            // Generic and array types bind only when their element types are admitted.
            // List<LnkClass> and int[] pass, while List<FileInfo> is refused even though List<>
            // itself is allowed.
            Assert.Equal(typeof(List<LnkClass>), Bind(typeof(List<LnkClass>)));
            Assert.Equal(typeof(int[]), Bind(typeof(int[])));
            // A refused type throws SerializationException instead of returning null. An unknown
            // assembly and type name get the same treatment.
            Assert.Throws<SerializationException>(() => Bind(typeof(Dictionary<string, string>)));
            Assert.Throws<SerializationException>(() => Bind(typeof(List<FileInfo>)));
            Assert.Throws<SerializationException>(() => Bind(typeof(FileInfo)));
            Assert.Throws<SerializationException>(() => binder.BindToType("NoSuchAssembly", "Cynebex.NoSuchType"));
        }
    }

    public class CircularStorageTests
    {
        [Serializable]
        public class Entry
        {
            public string Text;
        }

        public CircularStorageTests()
        {
            // Entries go through binary serialization. So Entry carries [Serializable], and the
            // runtime's BinaryFormatter switch is turned on before any ring is made.
            AppContext.SetSwitch("System.Runtime.Serialization.EnableUnsafeBinaryFormatterSerialization", true);
        }

        [Fact]
        public void Ring_ReadsBackEntriesAndDropsOverwrittenOnes()
        {
            // 400 is the ring's size. Two short entries fit, and the 150-character third entry
            // makes it wrap over the first.
            var ring = new CircularStorage<Entry>(400);
            long first = ring.Write(new Entry { Text = "first" });
            long second = ring.Write(new Entry { Text = "second" });

            Assert.Equal("first", ring.Read(first).Text);
            Assert.Equal("second", ring.Read(second).Text);

            long third = ring.Write(new Entry { Text = new string('x', 150) });
            // Reading a position that has been overwritten returns null, not whatever now sits
            // there.
            Assert.Null(ring.Read(first));
            Assert.Equal(new string('x', 150), ring.Read(third).Text);
        }
    }
}
