/*
 * Observable z-order counter. Add raises ZIndex by one and keeps Max at the highest value ZIndex
 * has reached. Every setter raises PropertyChanged, so bound views follow.
 */
using GalaSoft.MvvmLight;

namespace Cynebex.Resource.Resources.Controls.DrawingTools
{
    public class LayerManager : ObservableObject
    {
        private int _zindex = 0;
        private int _max = 1;

        /// <summary>
        /// Starting from ZIndex 0 and Max 1, the first call returns 1 and leaves Max at 1, and the
        /// second returns 2 and sets Max to 2.
        /// </summary>
        internal int Add()
        {
            ZIndex += 1;
            Max = System.Math.Max(Max, ZIndex);
            return ZIndex;
        }

        /// <summary>
        /// The setter accepts any value, so lowering ZIndex directly lets Add reuse numbers below
        /// Max.
        /// </summary>
        public int ZIndex
        {
            get => _zindex;
            set
            {
                _zindex = value;
                RaisePropertyChanged(nameof(ZIndex));
            }
        }

        public int Max
        {
            get => _max;
            set
            {
                _max = value;
                RaisePropertyChanged(nameof(Max));
            }
        }

        /// <summary>
        /// 当前图形索引
        /// </summary>
        public int Current { get; internal set; }

        internal void SetInvisible(int fixedLayer)
        {
        }
    }
}
