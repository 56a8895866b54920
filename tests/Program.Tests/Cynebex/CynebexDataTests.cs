/*
 * xUnit tests for the Cynebex data layer: the Config settings store and how it recovers from a
 * corrupt file, numbered new-folder names, tool type by file extension, MD5 helpers, a converter
 * that keys list items by class name, and Lang lookups resolved through a service locator. The
 * empty collection class groups the tests that share the settings file so xUnit never runs them in
 * parallel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CommonServiceLocator;
using Cynebex;
using Cynebex.Data;
using Cynebex.Data.Localization;
using Cynebex.Utils;
using GalaSoft.MvvmLight.Ioc;
using Newtonsoft.Json;
using Xunit;

namespace Program.Tests.Cynebex
{
    /// <summary>
    /// Tests that use the one settings file, Configs.db, run one after another.
    /// </summary>
    [CollectionDefinition("Cynebex settings")]
    public class CynebexSettingsCollection
    {
    }

    [Collection("Cynebex settings")]
    public class CynebexDataTests
    {
        [Fact]
        public void SettingsStoreKeepsValuesAndDropsAnUnreadableFile()
        {
            // The value is discarded; CynebexAppData.Root is read only so that it has been touched
            // before Config is used.
            _ = CynebexAppData.Root;
            // A fresh GUID in the key keeps this run's entries apart from anything other runs left
            // in the same store.
            string name = "test-" + Guid.NewGuid().ToString("N");
            Assert.True(Config.WriteConfig(name, new Dictionary<string, int> { ["Width"] = 3 }));
            Assert.Equal(3, Config.ReadConfig<Dictionary<string, int>>(name)["Width"]);
            // A missing key yields the default passed in, and an empty list written under its own
            // key reads back empty while the earlier key keeps its value.
            Assert.Equal("none", Config.ReadConfig(name + "-missing", "none"));
            Assert.True(Config.WriteConfig(name + "-empty", new List<int>()));
            Assert.Empty(Config.ReadConfig<List<int>>(name + "-empty"));
            Assert.Equal(3, Config.ReadConfig<Dictionary<string, int>>(name)["Width"]);

            string file = Path.Combine(Config.CacheDir, "Configs.db");
            // Overwriting the store with text that is not valid JSON makes the next read return
            // its default and delete the file.
            File.WriteAllText(file, "{broken");
            Assert.Equal(7, Config.ReadConfig(name, 7));
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void NewFolderTakesTheNextFreeNumber()
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            // The first folder takes the bare name and each later one the next free number in
            // parentheses, starting at 2; a parent folder that does not exist throws instead of
            // being created.
            Assert.Equal(Path.Combine(dir, "新建文件夹"), FileHelper.CreateNewFolder(dir));
            Assert.Equal(Path.Combine(dir, "新建文件夹 (2)"), FileHelper.CreateNewFolder(dir));
            Assert.Equal(Path.Combine(dir, "新建文件夹 (3)"), FileHelper.CreateNewFolder(dir));
            Assert.Throws<DirectoryNotFoundException>(() => FileHelper.CreateNewFolder(Path.Combine(dir, "missing")));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ExtensionGivesTheMediaTool()
        {
            _ = CynebexAppData.Root;
            Assert.Equal(ToolType.ToolVideo, FileHelper.GetMultiMediaToolType(".mp4"));
            Assert.Equal(ToolType.ToolImage, FileHelper.GetMultiMediaToolType(".png"));
            Assert.Equal(ToolType.ToolAudio, FileHelper.GetMultiMediaToolType(".mp3"));
            Assert.Equal(ToolType.ToolOffice, FileHelper.GetMultiMediaToolType(".docx"));
        }

        [Fact]
        public void Md5FingerprintsAreLowercaseHex()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "abc");
            // The expected text is the well-known MD5 of "abc" in lowercase hex; WriteAllText
            // stores those three characters as three UTF-8 bytes, so hashing the file must give
            // the same text.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", HashHelper.Compute("abc"));
            Assert.Equal(HashHelper.Compute("abc"), HashUtil.ComputeFile(file));
            File.Delete(file);
        }

        [Fact]
        public void TypedCollectionJsonRoundTripsByTypeName()
        {
            var board = new Board { Shapes = { new Circle { Radius = 2 }, new Square { Side = 5 } } };

            string json = JsonConvert.SerializeObject(board);
            // The converter writes the list as a JSON object keyed by each item's class name, and
            // that key tells the reader which subclass to build.
            Assert.Equal("{\"Shapes\":{\"Circle\":{\"Radius\":2.0},\"Square\":{\"Side\":5.0}}}", json);

            var back = JsonConvert.DeserializeObject<Board>(json);
            Assert.Equal(2.0, Assert.IsType<Circle>(back.Shapes[0]).Radius);
            Assert.Equal(5.0, Assert.IsType<Square>(back.Shapes[1]).Side);

            // Both items are Circles and so would share one class-name key; the round trip checks
            // that both still come back, in their original order.
            var two = JsonConvert.DeserializeObject<Board>(JsonConvert.SerializeObject(new Board { Shapes = { new Circle { Radius = 1 }, new Circle { Radius = 3 } } }));
            Assert.Equal(new[] { 1.0, 3.0 }, two.Shapes.ConvertAll(s => ((Circle)s).Radius));
        }

        [Fact]
        public void LangLooksUpKeysAndFallsBackToTheLastPart()
        {
            var ioc = new SimpleIoc();
            ioc.Register<ILangDictionary>(() => new TestLangDictionary());
            ServiceLocator.SetLocatorProvider(() => ioc);
            try
            {
                // A key in the dictionary gives its text, an unknown dotted key gives its last
                // segment, and a blank key gives an empty string.
                Assert.Equal("打开", Lang.Get("Menu.File.Open"));
                Assert.Equal("Close", Lang.Get("Menu.File.Close"));
                Assert.Equal(string.Empty, Lang.Get(" "));
            }
            finally
            {
                // Clearing the provider afterwards keeps this test's container from reaching other
                // tests that resolve through ServiceLocator.
                ServiceLocator.SetLocatorProvider(null);
            }
        }

        private class TestLangDictionary : ILangDictionary
        {
            public Dictionary<string, string> GetDictionary()
            {
                return new Dictionary<string, string> { ["Menu.File.Open"] = "打开" };
            }
        }
    }

    public class Board
    {
        [JsonConverter(typeof(CollectionJsonConverter<Shape>))]
        public List<Shape> Shapes { get; set; } = new List<Shape>();
    }

    public abstract class Shape
    {
    }

    public class Circle : Shape
    {
        public double Radius { get; set; }
    }

    public class Square : Shape
    {
        public double Side { get; set; }
    }
}
