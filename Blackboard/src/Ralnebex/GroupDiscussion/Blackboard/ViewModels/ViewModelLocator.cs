/*
 * Registers the settings objects and view models with the MVVM Light SimpleIoc container and hands
 * them out through properties for binding. Both settings objects come from SettingHelper
 * factories, and the view models receive them through constructor injection, so every view model
 * shares the same BoardSettings or InkSettings instance. Board, Annotation and Blackboard each
 * resolve BoardViewModel under a different key, which gives three separate boards. Cleanup passes
 * the shared settings back to SettingHelper.
 */
using GalaSoft.MvvmLight.Ioc;
using Ralnebex.GroupDiscussion.Blackboard.Models;
using Ralnebex.GroupDiscussion.Blackboard.Settings;
using Ralnebex.GroupDiscussion.Blackboard.ViewModels;

namespace Ralnebex.GroupDiscussion.Blackboard.ViewModels
{
    /// <summary>
    /// 用于绑定各ViewModel
    /// 参考：https://github.com/MvvmLight/mvvmlight/wiki/Using-the-ViewModelLocator
    /// </summary>
    class ViewModelLocator
    {
        /// <summary>
        /// 初始化<see cref="ViewModelLocator"/>的新实例
        /// </summary>
        public ViewModelLocator()
        {
            // The factory runs on the first resolution, and later requests get the same cached
            // instance.
            SimpleIoc.Default.Register(() =>
            {
                return SettingHelper.GetBoardSettings();
            });
            SimpleIoc.Default.Register(() =>
            {
                return SettingHelper.GetInkSettings();
            });
            // 主板
            SimpleIoc.Default.Register<BoardViewModel>();
            // 幻灯片
            SimpleIoc.Default.Register<SlideViewModel>();
            // 背景
            SimpleIoc.Default.Register<BackgroundViewModel>();
            // 画笔
            SimpleIoc.Default.Register<PenViewModel>();
        }

        /// <summary>
        /// 获取板书设置
        /// </summary>
        public BoardSettings BoardSettings
        {
            get
            {
                return SimpleIoc.Default.GetInstance<BoardSettings>();
            }
        }

        /// <summary>
        /// 获取笔迹设置
        /// </summary>
        public InkSettings InkSettings
        {
            get
            {
                return SimpleIoc.Default.GetInstance<InkSettings>();
            }
        }

        /// <summary>
        /// 获取主板
        /// </summary>
        public BoardViewModel Board
        {
            get
            {
                return SimpleIoc.Default.GetInstance<BoardViewModel>();
            }
        }

        /// <summary>
        /// 获取注解板
        /// </summary>
        public BoardViewModel Annotation
        {
            get
            {
                // A keyed resolution yields its own instance, separate from the unkeyed Board and
                // from the "Blackboard" one.
                BoardViewModel annotation=SimpleIoc.Default.GetInstance<BoardViewModel>("Annotation");
                // Because the mode is set before returning, slides created through this board
                // after this read are flagged as annotations.
                annotation.BoardMode = BoardMode.Annotation;
                return annotation;
            }
        }

        /// <summary>
        /// 获取黑板
        /// </summary>
        public BoardViewModel Blackboard
        {
            get
            {
                BoardViewModel board = SimpleIoc.Default.GetInstance<BoardViewModel>("Blackboard");
                board.BoardMode = BoardMode.Blackboard;
                return board;
            }
        }

        /// <summary>
        /// 获取背景设置
        /// </summary>
        public BackgroundViewModel BackgroundSetting
        {
            get
            {
                return SimpleIoc.Default.GetInstance<BackgroundViewModel>();
            }
        }

        /// <summary>
        /// 获取画笔设置
        /// </summary>
        public PenViewModel PenSetting
        {
            get
            {
                return SimpleIoc.Default.GetInstance<PenViewModel>();
            }
        }

        /// <summary>
        /// 反初始化
        /// </summary>
        public static void Cleanup()
        {
            // The view models change these shared instances in place, and this call hands them to
            // SettingHelper at the end.
            SettingHelper.SetBoardSettings(SimpleIoc.Default.GetInstance<BoardSettings>());
            SettingHelper.SetInkSettings(SimpleIoc.Default.GetInstance<InkSettings>());
        }
    }
}
