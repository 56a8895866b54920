/*
 * Covers parts of the resource library that run without a WPF application. The magic pen image
 * URIs must name resources compiled into the assembly. The notice view model must clear its
 * message after a delay. ReflectionTool must build an instance from assembly, namespace and type
 * names.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Resources;
using System.Threading.Tasks;
using Cynebex.Resource.Data;
using Cynebex.Resource.Helper;
using Cynebex.Resource.Resources.Common;
using Cynebex.Resource.ViewModel;
using Xunit;

namespace Program.Tests.Resource
{
    /// <summary>
    /// The parts of Cynebex.Resource that run without WPF.
    /// </summary>
    public class ResourceLibraryTests
    {
        [Fact]
        public void MagicPenPickerImagesAreResourcesOfTheAssembly()
        {
            // WPF registers the pack scheme when it starts; without it Uri rejects "application:,,,".
            if (!UriParser.IsKnownScheme("pack"))
                UriParser.Register(new GenericUriParser(GenericUriParserOptions.GenericAuthority), "pack", -1);
            var assembly = typeof(MagicPenImages).Assembly;
            // g.resources holds the assembly's compiled resources, keyed by lower-case path, hence
            // the ToLowerInvariant below.
            using var reader = new ResourceReader(assembly.GetManifestResourceStream("Cynebex.Resource.g.resources"));
            var keys = reader.Cast<DictionaryEntry>().Select(e => (string)e.Key).ToList();

            var items = MagicPenImages.Images.Concat(MagicPenImages.Textures).ToList();
            Assert.Equal(16, items.Count);
            foreach (var item in items)
            {
                // Keeps the part after the component marker; for example,
                // ".../Cynebex.Resource;component/Images/Pen.png" gives "Images/Pen.png".
                var path = item.ImageUri.OriginalString.Split(new[] { "/Cynebex.Resource;component/" }, StringSplitOptions.None)[1];
                Assert.Contains(path.ToLowerInvariant(), keys);
            }
        }

        [Fact]
        public async Task NoticeMessageIsClearedTwoSecondsLater()
        {
            var vm = new WindowNoticeViewModel { Message = "已保存" };
            var cleared = new TaskCompletionSource<string>();
            // The first property change records the message; the test expects ClearMessageDelay to
            // raise it only when it empties the message.
            vm.PropertyChanged += (s, e) => cleared.TrySetResult(vm.Message);
            var watch = Stopwatch.StartNew();

            vm.ClearMessageDelay();

            Assert.Equal(string.Empty, await cleared.Task.WaitAsync(TimeSpan.FromSeconds(10)));
            // 1900 rather than 2000 allows for timer slack in a two-second delay.
            Assert.True(watch.ElapsedMilliseconds >= 1900);
        }

        [Fact]
        public void PluginIsCreatedByNameAndDefaultWhenNotFound()
        {
            Assert.IsType<ToolHelper>(ReflectionTool.CreateInstance<object>("Cynebex.Resource", "Cynebex.Resource.Resources.Common", "ToolHelper"));
            // A missing type or assembly yields null instead of an exception.
            Assert.Null(ReflectionTool.CreateInstance<object>("Cynebex.Resource", "Cynebex.Resource.Resources.Common", "NoSuchType"));
            Assert.Null(ReflectionTool.CreateInstance<ToolHelper>("NoSuchAssembly", "Cynebex.Resource.Resources.Common", "ToolHelper"));
        }
    }
}
