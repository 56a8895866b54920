/*
 * Runs the shared recognizer on the strokes and returns its first alternate; LINQ First throws
 * when there is none.
 */
using System.Linq;
using System.Windows.Ink;

namespace Cynebex.Drawing.Recognization
{
    class RecognizationService
    {
        public string RecognizeGhapical(StrokeCollection strokes)
        {
            RecognizationCore.Instance.Recognize(strokes);
            return RecognizationCore.Instance.Alternates.First();
        }
    }


}
