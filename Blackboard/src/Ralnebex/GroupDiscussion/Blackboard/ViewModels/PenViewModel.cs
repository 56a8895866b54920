/*
 * Exposes pen type, thickness index and color to the pen settings view and pushes each one into
 * the static WinBoardPara used for drawing. The constructor applies the stored InkSettings at
 * once, falling back to type 0, thickness index 0 (width 2) and red. Each setter then updates
 * WinBoardPara and writes the value back to InkSettings. The line, dash and ware pens always
 * receive the same thickness and color.
 */
using System.Windows;
using System.Windows.Media;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;
using Ralnebex.GroupDiscussion.Blackboard.Settings;

namespace Ralnebex.GroupDiscussion.Blackboard.ViewModels
{
    /// <summary>
    /// 画笔设置的视图模型
    /// </summary>
    class PenViewModel : ViewModelBase
    {
        private readonly InkSettings _inkSettings;
        private int _selectedTypeIndex;
        private int _selectedThicknessIndex;
        private Color _selectedColor;

        public PenViewModel(InkSettings inkSettings)
        {
            _inkSettings = inkSettings;
            _selectedTypeIndex = _inkSettings.InkType.GetValueOrDefault();
            // The index is cast straight to PenType by its numeric value.
            WinBoardPara.PenType = (PenType)_selectedTypeIndex;

            _selectedThicknessIndex = _inkSettings.InkThickness.GetValueOrDefault();
            // The stored index is 0 to 2, or null read as 0, so this lookup stays inside
            // InkThicknesses.
            var thickness = InkSettings.InkThicknesses[_selectedThicknessIndex];
            WinBoardPara.PenLineThickness = thickness;
            WinBoardPara.PenDashThickness = thickness;
            WinBoardPara.PenWareThickness = thickness;

            _selectedColor = _inkSettings.InkColor ?? Colors.Red;
            WinBoardPara.PenLineColor = _selectedColor;
            WinBoardPara.PenDashColor = _selectedColor;
            WinBoardPara.PenWareColor = _selectedColor;
        }

        /// <summary>
        /// 获取或设置画笔类型
        /// </summary>
        public int SelectedTypeIndex
        {
            get
            {
                return _selectedTypeIndex;
            }

            set
            {
                if (Set(() => SelectedTypeIndex, ref _selectedTypeIndex, value))
                {
                    WinBoardPara.PenType = (PenType)value;
                    _inkSettings.InkType = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置画笔粗细
        /// </summary>
        public int SelectedThicknessIndex
        {
            get
            {
                return _selectedThicknessIndex;
            }
            set
            {
                if (Set(() => SelectedThicknessIndex, ref _selectedThicknessIndex, value))
                {
                    // value must be 0 to 2; any other value throws here, before anything is
                    // written to the settings.
                    var thickness = InkSettings.InkThicknesses[value];
                    WinBoardPara.PenLineThickness = thickness;
                    WinBoardPara.PenDashThickness = thickness;
                    WinBoardPara.PenWareThickness = thickness;
                    _inkSettings.InkThickness = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置画笔颜色
        /// </summary>
        public Color SelectedColor
        {
            get
            {
                return _selectedColor;
            }
            set
            {
                if (Set(() => SelectedColor, ref _selectedColor, value))
                {
                    WinBoardPara.PenLineColor = value;
                    WinBoardPara.PenDashColor = value;
                    WinBoardPara.PenWareColor = value;
                    // InkSettings ignores a fully transparent color, so the pen can use such a
                    // color while the stored color stays the previous one.
                    _inkSettings.InkColor = value;
                }
            }
        }


    }
}
