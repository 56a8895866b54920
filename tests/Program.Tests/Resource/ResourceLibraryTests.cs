using System;
using System.Linq;
using Cynebex.Data.Model;
using Cynebex.Resource.Helper;
using Cynebex.Resource.Resources.Common;
using Xunit;

namespace Program.Tests.Resource
{
    /// <summary>
    /// The picker lists of Cynebex.Resource (the parts of the library that need no WPF).
    /// </summary>
    public class PickerListTests
    {
        [Fact]
        public void BorderPickerListsEveryBorderAndFindsTheNoneEntry()
        {
            Assert.Equal(Enum.GetValues(typeof(ShapeBorder)).Length, ShapeBorderHelper.ShapeBorderCollection.Count);
            Assert.Equal(ShapeBorder.None, ShapeBorderHelper.Non.Type);
        }

        [Fact]
        public void ToolPickersNameEachChartAndSubjectTool()
        {
            Assert.Equal(new[] { "Bar", "Line", "Pie" }, ToolHelper.StatisticExtensionCollection.Select(p => p.Type).Take(3));
            Assert.Equal("Character", ToolHelper.SciExtensionCollection.First().Type);
        }
    }

    /// <summary>
    /// Plugin loading by assembly, namespace and class name.
    /// </summary>
    public class ReflectionToolTests
    {
        [Fact]
        public void CreatesAnInstanceByNameAndGivesDefaultWhenNotFound()
        {
            Assert.IsType<ToolHelper>(ReflectionTool.CreateInstance<object>("Cynebex.Resource", "Cynebex.Resource.Resources.Common", "ToolHelper"));
            Assert.Null(ReflectionTool.CreateInstance<object>("Cynebex.Resource", "Cynebex.Resource.Resources.Common", "NoSuchType"));
            Assert.Null(ReflectionTool.CreateInstance<ToolHelper>("NoSuchAssembly", "Cynebex.Resource.Resources.Common", "ToolHelper"));
        }
    }
}
