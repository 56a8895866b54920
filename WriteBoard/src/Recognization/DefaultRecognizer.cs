/*
 * Analyzes a set of strokes as a drawing with the ink analyzer and returns the recognized strings
 * of its alternates.
 */
using System.Linq;
using System.Windows.Input;
using System.Windows.Ink;



namespace Cynebex.Drawing.Recognization
{
    public class DefaultRecognizer : ICharactorRecognizer
    {
        public string Name
        {
            get
            {
                return "图形识别";
            }
        }
        /// <summary>
        /// Null or empty input and a failed analysis return the shared empty array. Any exception
        /// is written to the console and also ends in that empty array.
        /// </summary>
        public string[] Recognize(StrokeCollection strokes)
        {
            InkAnalyzer analyzer = null;
            try
            {
                if (strokes == null || strokes.Count == 0)
                    return Constants.EmptyAlternates;

                analyzer = new InkAnalyzer();
                // All strokes are merged into one by concatenating their points, so the analyzer
                // sees the whole set as a single stroke, including the jumps between strokes.
                var combinedStroke = GetCombinedStore(strokes);

                analyzer.AddStroke(combinedStroke, Constants.ChsLanguageId);
                // Marks the merged stroke as a drawing rather than handwriting before analysis.
                analyzer.SetStrokeType(combinedStroke, StrokeType.Drawing);

                if (analyzer.Analyze().Successful)
                {
                    var tempalternates = analyzer.GetAlternates().OfType<AnalysisAlternate>().Select(x => x.InkRecognitionConfidence).ToString();
                    var inkAlternates = analyzer.GetAlternates();
                    return analyzer.GetAlternates().OfType<AnalysisAlternate>().Select(x => x.RecognizedString).ToArray();
                }
                else
                {
                    analyzer.Dispose();
                    return Constants.EmptyAlternates;
                }

            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
            finally
            {
                // Releases the analyzer on every path, including after an exception.
                if (analyzer != null)
                    analyzer.Dispose();
            }
            return Constants.EmptyAlternates;
        }

        /// <summary>
        /// Builds one stroke from every stroke's points in collection order; it is reached only
        /// after the empty check.
        /// </summary>
        private Stroke GetCombinedStore(StrokeCollection strokes)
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
