using System.IO;
using System.Linq;
using Program.Tests.GroupDiscussion;
using Ralnebex.GroupDiscussion;
using Ralnebex.GroupDiscussion.Blackboard.Models;
using Ralnebex.GroupDiscussion.Blackboard.Settings;
using Ralnebex.GroupDiscussion.Blackboard.ViewModels;
using Xunit;

namespace Program.Tests.Blackboard
{
    [Collection("GroupDiscussion")]
    public class BlackboardTests
    {
        private static readonly string BoardSettingsFile;

        static BlackboardTests()
        {
            // Settings go under the sandboxed AppData, never the user's own.
            _ = AppDataSandbox.MqttConfigPath;
            // Read after the sandbox is set up, so the file this test overwrites is never the
            // user's own.
            BoardSettingsFile = Path.Combine(RalnebexGroupDiscussionConsts.ApplicationData.ConfigurationsPath, "Blackboard", "BoardSettings.json");
        }

        [Fact]
        public void NextAndPreviousSlideWalkPagesAndStopAtOneAndFifty()
        {
            var board = new BoardViewModel(new BoardSettings());
            var first = board.CurrentSlide;
            // On slide 1 there is no previous slide, so the command is disabled rather than
            // wrapping round.
            Assert.False(board.GoToPreviousSlideCommand.CanExecute(null));

            board.GoToNextSlideCommand.Execute(null);
            Assert.Equal(2, board.SlideIndex);
            // A slide is made only when moving past the last one, so going back keeps the count at
            // 2.
            Assert.Equal(2, board.Slides.Count);
            Assert.NotSame(first, board.CurrentSlide);

            board.GoToPreviousSlideCommand.Execute(null);
            Assert.Equal(1, board.SlideIndex);
            Assert.Same(first, board.CurrentSlide);
            Assert.Equal(2, board.Slides.Count);

            // Runs until the command disables itself: the board stops at 50 slides and makes no
            // 51st.
            while (board.GoToNextSlideCommand.CanExecute(null))
            {
                board.GoToNextSlideCommand.Execute(null);
            }
            Assert.Equal(50, board.SlideIndex);
            Assert.Equal(50, board.Slides.Count);
        }

        [Fact]
        public void AnnotationBoardMakesAnnotationSlides()
        {
            // BoardMode is set after the constructor has made the first slide, yet every slide,
            // that one included, must be an annotation slide.
            var board = new BoardViewModel(new BoardSettings()) { BoardMode = BoardMode.Annotation };
            board.GoToNextSlideCommand.Execute(null);
            Assert.True(board.Slides.All(s => s.IsAnnotation));
            Assert.False(new BoardViewModel(new BoardSettings()) { BoardMode = BoardMode.Blackboard }.CurrentSlide.IsAnnotation);
        }

        [Fact]
        public void ToolbarSideAndBackgroundAreSavedAndLoaded()
        {
            var settings = SettingHelper.GetBoardSettings();
            // The view model writes the toolbar side straight into the settings object it was
            // given.
            new BoardViewModel(settings).ToolbarOnLeft = true;
            settings.BackgroundIndex = 2;
            settings.BackgroundIndex = 3; // not a stock background: kept at 2
            SettingHelper.SetBoardSettings(settings);

            var loaded = SettingHelper.GetBoardSettings();
            Assert.True(loaded.ToolbarOnLeft);
            Assert.Equal(2, loaded.BackgroundIndex);
            Assert.True(new BoardViewModel(loaded).ToolbarOnLeft);

            // An unreadable file gives fresh settings with unset values instead of throwing.
            File.WriteAllText(BoardSettingsFile, "{ not json");
            var fallback = SettingHelper.GetBoardSettings();
            Assert.Null(fallback.ToolbarOnLeft);
            Assert.Null(fallback.BackgroundIndex);
        }
    }
}
