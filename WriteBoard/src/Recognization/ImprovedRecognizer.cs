/*
 * Analyzes strokes as handwriting with the ink analyzer and returns the recognized strings of its
 * alternates.
 */
using System.Linq;
using System.Windows.Input;
using System.Windows.Ink;

namespace Cynebex.Drawing.Recognization
{
    public class ImprovedRecognizer : ICharactorRecognizer
    {
        public string Name
        {
            get
            {
                return "文字识别";
            }
        }

        /// <summary>
        /// Null or empty input and a failed analysis give the shared empty array. Unlike
        /// DefaultRecognizer, any exception reaches the caller.
        /// </summary>
        public string[] Recognize(StrokeCollection strokes)
        {
            if (strokes == null || strokes.Count == 0)
                return Constants.EmptyAlternates;

            var combinedStroke = GetCombinedStore(strokes);
            // The using declaration disposes the analyzer when the method returns, on every path.
            using var analyzer = new InkAnalyzer();

            analyzer.AddStroke(combinedStroke, Constants.ChsLanguageId);
            analyzer.SetStrokeType(combinedStroke, StrokeType.Writing);

            if (analyzer.Analyze().Successful)
            {
                return analyzer.GetAlternates()
                    .OfType<AnalysisAlternate>()
                    .Select(x => x.RecognizedString)
                    .ToArray();
            }
            else
            {
                return Constants.EmptyAlternates;
            }
        }

        /// <summary>
        /// Concatenates every stroke's points, in order, into a single stroke.
        /// </summary>
        private static Stroke GetCombinedStore(StrokeCollection strokes)
        {
            var stylusPoints = new StylusPointCollection();

            foreach (var stroke in strokes)
            {
                stylusPoints.Add(stroke.StylusPoints);
            }

            return new Stroke(stylusPoints);
        }
    }
}
