// Stand-in for LiveCharts.Wpf (0.9.x, not served): ColorsCollection, the list of series colours
// that an application puts in its resources under the key "ColorsCollection".
using System.Collections.Generic;
using System.Windows.Media;

namespace LiveCharts.Wpf
{
    public class ColorsCollection : List<Color>
    {
    }
}
