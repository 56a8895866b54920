/*
 * Picks header background brushes for a data grid of chart series, colouring row headers or column
 * headers depending on the parameter and an orientation flag in values[0]. Both branches map
 * header position 1..length-1 onto a colour from the application's ColorsCollection resource, and
 * every other case gets white. The collection is looked up on first use and cached in the instance
 * field.
 */
using LiveCharts.Wpf;
using System;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

namespace Cynebex.Resource.Resources.Converters
{
    public class ChartDataGridHeaderConverter : IMultiValueConverter
    {
        /// <summary>
        /// 使用自定义颜色进行部分表头的颜色转换以改变在datagrid中实现效果
        /// </summary>
        private ColorsCollection colors;
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var type = parameter as string;
            if (type == "row")//行序列的头转换
            {
                // Rows are coloured only when the flag is not true, while columns need it to parse
                // as true; unparseable text leaves isRow false, so rows still get coloured.
                bool.TryParse(values[0].ToString(), out var isRow);
                if (!isRow)
                {
                    if (int.TryParse(values[1].ToString(), out var length))
                    {
                        if (values[2] is DataRow dataRow)
                        {
                            var index = dataRow.Table.Rows.IndexOf(dataRow);
                            // Index 0 is excluded so the first row stays white, and position 1
                            // maps to colour 0; for example, length 4 colours rows 1 to 3 with
                            // colours 0 to 2.
                            if (0 < index && index < length)
                            {
                                int
                                i = index - 1;
                                return new SolidColorBrush(GetNextDefaultColor(i));
                            }
                        }
                    }
                }
            }
            else if (type == "column")//列序列的头转换
            {
                if (bool.TryParse(values[0].ToString(), out var isColumn) && isColumn)
                {
                    if (int.TryParse(values[1].ToString(), out var length))
                    {
                        if (values[2] is DataGridColumnHeader columnHeader)
                        {
                            if (columnHeader.HasContent)
                            {
                                // DisplayIndex is the visual position, so reordering columns
                                // changes which colour a header gets.
                                var index = columnHeader.DisplayIndex;
                                if (0 < index && index < length)
                                {
                                    int i = index - 1;
                                    return new SolidColorBrush(GetNextDefaultColor(i));
                                }
                            }
                        }
                    }
                }
            }
            return Brushes.White;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 通过索引值获取自定义颜色列表的对应颜色
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Color GetNextDefaultColor(int index)
        {
            if (colors == null)
            {
                colors = Application.Current.Resources["ColorsCollection"] as ColorsCollection;
            }
            // The modulo wraps indexes past the end: with 5 colours, index 7 gives colors[2]. If
            // the resource lookup gives null, the field stays null and the lookup runs again on
            // the next call.
            return colors[index % colors.Count];
        }
    }
}
